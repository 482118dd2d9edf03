/*
 * Loads the loading scene and the play scene directly, checking the loading bar's timing and how a
 * level sets itself up from its level file before the choose panel appears.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class PlayStartTests : SceneTest
{
    [Fact]
    public void TheLoadingBarFillsOverThreeSecondsThenThePlaySceneOpens()
    {
        Load(2);
        var loading = LoadingScene.Current.loading;
        Host.Run(1.7f);
        // At 1.7 s the bar is about half full, and the percent text begins with that fill as a
        // whole number.
        Assert.InRange(loading.loading.fillAmount, 0.45f, 0.55f);
        Assert.StartsWith(((int)(loading.loading.fillAmount * 100)).ToString(), loading.txtPercent.text);
        Host.Run(1.4f);
        Assert.Equal(2, Application.loadedLevel);
        Host.Run(0.2f);
        // The play scene (3) takes over between 3.1 s and 3.3 s.
        Assert.Equal(3, Application.loadedLevel);
    }

    [Fact]
    public void ALevelStartsWithItsLabelSunPreviewZombiesAndThenTheChoosePanel()
    {
        PlayerPrefs.SetInt("Level", 5);
        Load(3);
        var s = PlayScene.Current;
        var level = ReadJsonLevel.Read(5);

        // The label shows saved level 5 plus one, and the sun starts at "100".
        Assert.Equal("6", s.canvas.txtLevel.text);
        Assert.Equal("100", s.canvas.txtSunflower.text);
        Assert.True(s.canvas.iNumbCanDrag.isActiveAndEnabled);
        Assert.Equal(level.numPlantCanDrag.ToString(), s.canvas.txtNumbCanDrag.text);
        // Reads ManagerZombie's private preview list through reflection; it must match the level's
        // zombie types in order, all in Show mode.
        var previews = (System.Collections.Generic.List<GameObject>)typeof(ManagerZombie)
            .GetField("zombieDemo", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance).GetValue(s.managerZombie);
        Assert.Equal(level.typeZombies, previews.Select(z => (int)z.GetComponent<GeneralZombie>().typeZombie));
        Assert.All(previews, z => Assert.Equal(ModeZombie.Show, z.GetComponent<GeneralZombie>().modeZombie));
        Assert.Contains(s.background.GetComponent<SpriteRenderer>().sprite, s.background.spriteBg);
        Assert.Equal(16f / 9, Camera.main.aspect, 3);

        Assert.False(s.choose.gameObject.activeSelf);
        Host.Run(1.8f);
        Assert.True(s.choose.gameObject.activeSelf);
        // The choose panel opens within 1.8 s, with the camera moved to x 5.1.
        Assert.Equal(5.1f, s.camera.transform.position.x, 3);
    }

    [Fact]
    public void TheDragCountIsHiddenWhenTheLevelHasNoLimit()
    {
        Load(3);
        Assert.False(PlayScene.Current.canvas.iNumbCanDrag.isActiveAndEnabled);
        // When the count is hidden, GetNumCanDrag reports -1.
        Assert.Equal(-1, PlayScene.Current.canvas.GetNumCanDrag());
    }
}
