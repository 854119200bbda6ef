/*
 * Checks the sound manager's music for each scene, the options screen's resolution dropdown,
 * fullscreen toggle and volume slider, the Escape pause menu and the end screens' buttons. The
 * options test applies settings, resets the engine and puts the screen back, so the later checks
 * pass only if the settings were kept and are applied again when Main loads.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class MenuTests : Play
{
    /// <summary>
    /// Joins the names of every sound whose source is playing, so an equal string proves that this
    /// one track and no other plays.
    /// </summary>
    static string Playing => string.Join(", ", SoundManager.instance.sounds.Where(s => s.source.isPlaying).Select(s => s.name));

    /// <summary>
    /// Reads only the first sound's source.
    /// </summary>
    static float Volume => SoundManager.instance.sounds[0].source.volume;

    [Fact]
    public void TheMusicFollowsTheScenes()
    {
        Run("scene Main");
        Assert.Equal("BackgroundWalpaper", Playing);
        Run("scene FinalBossFight");
        Assert.Equal("BossFightMusic", Playing);
        Run("scene WinScreen");
        Assert.Equal("Yay", Playing);
        // Restart loads Main, so the music goes back to the level's track.
        Run("call Screen restart", "wait 0.1");
        Assert.Equal("BackgroundWalpaper", Playing);
        Run("scene LoseScreen");
        Assert.Equal("Sad", Playing);
    }

    [Fact]
    public void OptionsApplyAndSaveTheResolutionAndVolumeForTheNextStart()
    {
        Run("scene Main", "scene Options");
        Dropdown resolution = Obj("Resolution").GetComponent<Dropdown>();
        Assert.Equal(new[] { "1280x720", "1600x900", "1920x1080" }, resolution.options.Select(o => o.text));
        // A fresh start shows 1920x1080 and a volume of 0.5.
        Assert.Equal(("1920x1080", 0.5f), (Obj("ResolutionText").GetComponent<Text>().text, Obj("Volume").GetComponent<Slider>().value));

        Run("set Volume 0.3");
        // Moving the slider sets the volume at once; the check compares to three decimal places.
        Assert.Equal(0.3f, Volume, 3);
        Run("set Resolution 0", "set Fullscreen 1", "call Options applyChanges");
        Assert.Equal((1280, 720, true), (Screen.width, Screen.height, Screen.fullScreen));

        Engine.Reset();
        // The screen is set back to 1920x1080 windowed, so the next check can pass only if loading
        // Main applies the kept settings.
        Screen.SetResolution(1920, 1080, false);
        Run("scene Main");
        Assert.Equal((1280, 720, true), (Screen.width, Screen.height, Screen.fullScreen));
        Run("scene Options");
        Assert.Equal(0.3f, Volume, 3);
        Assert.Equal(("1280x720", 0.3f, true), (Obj("ResolutionText").GetComponent<Text>().text,
            Obj("Volume").GetComponent<Slider>().value, Obj("Fullscreen").GetComponent<Toggle>().isOn));
        Run("call Options returnToMainMenu");
        Assert.Equal("MainMenu", Scene);
    }

    [Fact]
    public void EscapePausesUntilResumeOrReturnToTheMainMenu()
    {
        // While paused, Jump opens no inventory and half a second of moving leaves x at 0.
        Run("scene Main", "key Escape", "press Jump", "move 1 0", "wait 0.5");
        Assert.NotNull(Obj("PauseMenu"));
        Assert.Null(Obj("Inventory"));
        Assert.Equal(0f, Obj("Player").transform.position.x);

        Run("call UI Resume", "press Jump");
        Assert.Null(Obj("PauseMenu"));
        Assert.True(Obj("Player").transform.position.x > 0f);
        Assert.NotNull(Obj("Inventory"));

        Run("press Jump", "key Escape", "call UI ReturnToMainMenu");
        // Leaving the pause menu for the main menu sets the time scale back to 1.
        Assert.Equal(("MainMenu", 1f), (Scene, Time.timeScale));
    }

    [Fact]
    public void TheWinAndLoseScreensButtonsLoadMainAndTheMainMenu()
    {
        Run("scene WinScreen", "call Screen restart");
        Assert.Equal("Main", Scene);
        Run("scene LoseScreen", "call Screen returnToMainMenu");
        Assert.Equal("MainMenu", Scene);
    }
}
