/*
 * Checks level data and saved switches without loading a scene; the constructor clears
 * PlayerPrefs, so each test starts from default values. The assembly attribute turns off parallel
 * runs because the tests share global state such as PlayerPrefs and static fields.
 */
using System;
using Assets.Play.Scripts.Canvas;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

public class SaveAndLevelTests
{
    public SaveAndLevelTests() => PlayerPrefs.DeleteAll();

    [Fact]
    public void LevelZeroIsOneWaveOfTheFirstZombieWithNoDragLimit()
    {
        var level = ReadJsonLevel.Read(0);

        Assert.Equal(new[] { (int)TypeZombie.Zombie1_1 }, level.typeZombies);
        var wave = Assert.Single(level.lsWave);
        Assert.All(wave, group => Assert.Equal((int)TypeZombie.Zombie1_1, group.typeZombie));
        // Level 0 has one wave of Zombie1_1 groups and -1 as its drag limit.
        Assert.Equal(-1, level.numPlantCanDrag);
    }

    [Fact]
    public void ALevelWithNoFileThrows()
    {
        Assert.ThrowsAny<Exception>(() => ReadJsonLevel.Read(27));
    }

    [Fact]
    public void SwitchesReadBackWhatWasSavedAndStartOn()
    {
        var music = new ManagerMusic();
        Assert.True(music.GetSound());
        Assert.True(music.GetMusic());

        music.SetSound(false);
        // SetMusic takes no argument and flips the saved switch, so a second call turns music back
        // on.
        music.SetMusic();
        Assert.False(new ManagerMusic().GetSound());
        Assert.False(new ManagerMusic().GetMusic());

        music.SetMusic();
        Assert.True(new ManagerMusic().GetMusic());
    }

    [Fact]
    public void AHelperIsOpenOnlyOnceUnlocked()
    {
        var fruits = ManagerShowFruit.GetInstance();
        Assert.False(fruits.CheckFruitOpen(TypeHelp.Gun));

        // Unlocking Gun opens only Gun; Boom stays closed.
        fruits.OpenFruit(TypeHelp.Gun);

        Assert.True(fruits.CheckFruitOpen(TypeHelp.Gun));
        Assert.False(fruits.CheckFruitOpen(TypeHelp.Boom));
    }
}
