using UnityEngine;

/// <summary>Each test starts from a fresh save and a freshly loaded scene of the example, and ends
/// with no exception thrown inside the scripts.</summary>
public abstract class SceneTest : System.IDisposable
{
    protected SceneTest()
    {
        PlayerPrefs.DeleteAll();
        Time.timeScale = 1;
        CanvasController.isGameOverOrNext = false;
        Host.Errors.Clear();
        Host.QuitRequested = false;
        UnityEngine.Random.InitState(3);
        Player.Register();
    }

    protected static void Load(int scene)
    {
        Host.LoadScene(scene);
        Host.Step();
    }

    public virtual void Dispose() => Xunit.Assert.Empty(Host.Errors);
}
