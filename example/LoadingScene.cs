using UnityEngine;
using UnityEngine.UI;
using static Build;

/// <summary>Scene 2, loading: a bar and a percent text.</summary>
public class LoadingScene
{
    public static LoadingScene Current;
    public Loading loading;

    public static void Load()
    {
        var s = Current = new LoadingScene();
        Make("Main Camera", tag: "MainCamera").Add<Camera>();
        var canvas = Make("Canvas", ui: true).transform;
        s.loading = Make("Loading", canvas).Add<Loading>();
        s.loading.loading = Image("bar", canvas);
        s.loading.loading.fillAmount = 0;
        s.loading.txtPercent = Text("percent", canvas, "0 %");
    }
}
