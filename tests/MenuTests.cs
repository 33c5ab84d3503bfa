/*
 * Checks the menu scenes: the loading screen, the main menu buttons, the panel menu, the saved
 * volume settings, the music object that outlives scene loads and the help screen. Each test loads
 * a scene, then clicks buttons and moves sliders by command and checks which named screens are in
 * play.
 */
using UnityEngine;
using Xunit;

public class MenuTests : GameTest
{
    [Fact]
    public void Loading_LoadsTheMenusInTheBackground()
    {
        // For its first frame level 0 shows Loading, and within 0.1 seconds level 1 has replaced
        // it with the main menu.
        Application.LoadLevelAsync(0);
        Host.Step(Commands.Frame);
        Assert.Equal(0, Application.loadedLevel);
        Assert.Equal(1, Count("Loading"));
        Commands.Wait(0.1f);
        Assert.Equal(1, Application.loadedLevel);
        Assert.Equal(0, Count("Loading"));
        Assert.Equal(1, Count("MainMenu"));
    }

    [Theory]
    [InlineData("StartGame", "LevelSelect")]
    [InlineData("SetAnOption", "GameSetting")]
    [InlineData("HelpAbout", "Information")]
    public void MainMenu_IgnoresClicksUntilTheIntroEnds_ThenOpensTheScreen(string button, string screen)
    {
        // A click before the 1 second intro ends leaves the main menu up; the same click
        // afterwards swaps it for that button's screen.
        Load(1);
        Run("click " + button);
        Assert.Equal(1, Count("MainMenu"));
        Run("wait 1", "click " + button);
        Assert.Equal(0, Count("MainMenu"));
        Assert.Equal(1, Count(screen));
    }

    [Fact]
    public void MainMenu_ExitGame_SavesTheUserDataAndQuits()
    {
        Load(1);
        // Exit stops play and writes the user data, seen through moveSpeed at 6 in the saved
        // preferences.
        Run("wait 1", "click ExitGame");
        Assert.False(Application.isPlaying);
        Assert.Equal(6f, PlayerPrefs.GetFloat("moveSpeed", 0));
    }

    [Fact]
    public void UguiMenu_OpensAndClosesPanels_AndPlayerLoadsTheBattle()
    {
        Load(1);
        var menu = One<MenuManager>();
        Run("click Help");
        Assert.True(menu.panelHelp.activeSelf);
        Run("click Close");
        Assert.False(menu.panelHelp.activeSelf);
        Run("click Setting");
        Assert.True(menu.panelSetting.activeSelf);
        Run("click Cancel");
        Assert.False(menu.panelSetting.activeSelf);
        Run("click Player");
        Assert.Equal("GameLevel", Application.loadedLevelName);
    }

    [Fact]
    public void Settings_StartFromTheSavedVolumes_AndKeepThemAcrossARestart()
    {
        Load(1);
        Run("wait 1", "click SetAnOption", "wait 0.1");
        var music = One<AudioManager>().GetComponent<AudioSource>();
        // The sound slider drives the MusicManager's source and the music slider the
        // AudioManager's, read back after the restart as slider[0] and slider[1].
        var sound = One<MusicManager>().GetComponent<AudioSource>();
        Assert.Equal(1f, One<GameSetting>().slider[1].value);
        Assert.Equal(1f, music.volume);
        Run("slider sound 0.25", "slider music 0.5");
        Assert.Equal(0.25f, sound.volume);
        Assert.Equal(0.5f, music.volume);
        Run("click Close", "wait 1");
        Assert.Equal(1, Count("MainMenu"));
        Assert.Equal(6f, PlayerPrefs.GetFloat("moveSpeed", 0));

        // Host.Reset clears the engine, so the preferences path is kept and the scenes are
        // registered again by hand; the volumes must then come back from that file.
        var path = PlayerPrefs.path;
        Host.Reset();
        PlayerPrefs.path = path;
        Scenes.Register();
        Load(1);
        Run("wait 1", "click SetAnOption", "wait 0.1");
        Assert.Equal(0.25f, One<GameSetting>().slider[0].value);
        Assert.Equal(0.5f, One<GameSetting>().slider[1].value);
        Assert.Equal(0.25f, One<MusicManager>().GetComponent<AudioSource>().volume);
        Assert.Equal(0.5f, One<AudioManager>().GetComponent<AudioSource>().volume);
    }

    [Fact]
    public void Music_OneInstanceLivesAcrossLoads_AndSwapsItsClip()
    {
        Load(1);
        // After the battle and the menu load again the first AudioManager is still the only one,
        // and musicBg(1) swaps its clip to BattleMusic.
        var first = AudioManager.instance;
        Load(2);
        Load(1);
        Assert.Single(Host.FindAll<AudioManager>());
        Assert.Same(first, AudioManager.instance);
        first.musicBg(1);
        Assert.Equal("BattleMusic", first.GetComponent<AudioSource>().clip.name);
    }

    [Fact]
    public void Help_FirstClickGoesBackToTheMenu_ASecondClickDoesNothing()
    {
        Load(1);
        Run("wait 1", "click HelpAbout");
        var help = One<Information>().gameObject;
        // Two messages sent before any frame runs close the help only once, bringing back
        // BackGround0 and the main menu.
        help.SendMessage("ButtonMessage");
        help.SendMessage("ButtonMessage");
        Host.Step(Commands.Frame);
        Assert.Equal(0, Count("Information"));
        Assert.Equal(1, Count("BackGround0"));
        Assert.Equal(1, Count("MainMenu"));
    }
}
