/*
 * Exercises the quit prompt and the settings view by dispatching clicks on their objects, then
 * checks labels, Time.timeScale, PlayerPrefs, AudioListener.volume and the current language. Each
 * test turns back what it changed (time scale through Cancel, the quit flag, music on, English)
 * before asserting, and the settings tests reach the view through OpenSettings.
 */
using UnityEngine;
using Xunit;

// Quit (J2) and settings (J19, J20) through the game's own views, in the started game.
[Collection("Game")]
public class SettingsTests
{
    readonly StartedGame game;

    public SettingsTests(StartedGame game)
    {
        this.game = game;
    }

    /// <summary>
    /// The instantiated root is found by its clone name. GameObject.Find returns null if no active
    /// object has that name.
    /// </summary>
    static GameObject OpenSettings()
    {
        ZS_Entity<ZS_ViewSystemController>.GetEntity().OpenView(ViewNames.SETTING);
        return GameObject.Find("UIOpitionUIView(Clone)");
    }

    [Fact]
    public void EscapeAsksToQuitCancelResumesAndYesQuits()
    {
        // One frame after the key press lets the game's update see Escape, open the quit view and
        // pause time.
        Input.PressKey(KeyCode.Escape);
        EngineLoop.Frame();
        GameObject view = GameObject.Find("UIEndUIView(Clone)");
        Assert.Equal("Quit game?", game.Label(view, "EndGameTxt"));
        Assert.Equal(0f, Time.timeScale);

        UICamera.DispatchClick(StartedGame.Child(view, "CancelButton"));
        Assert.False(view.activeSelf);
        Assert.Equal(1f, Time.timeScale);

        // The second Escape reuses the view object found earlier, because Cancel only hid it.
        Input.PressKey(KeyCode.Escape);
        EngineLoop.Frame();
        UICamera.DispatchClick(StartedGame.Child(view, "YesButton"));
        bool quit = EngineLoop.QuitRequested;
        // The flag is cleared so that it does not stay set for the rest of the shared run.
        EngineLoop.QuitRequested = false;
        ZS_Entity<ZS_ViewSystemController>.GetEntity().CloseView(ViewNames.EXIT_VIEW);
        Assert.True(quit);
    }

    [Fact]
    public void MusicOffIsSavedAndSilencesTheListener()
    {
        GameObject view = OpenSettings();
        UICamera.DispatchClick(StartedGame.Child(view, "openMusicSprite"));
        // Points the save location back at the fixture's folder before the saved value is read.
        Application.persistentDataPath = game.DataPath;
        // The default of 1 makes a missing key read as music on, so 0 can only come from a save.
        int saved = PlayerPrefs.GetInt("IsAudioOpen", 1);
        float volume = AudioListener.volume;
        bool offShown = StartedGame.Child(view, "closeMusicSprite").activeSelf;

        // Clicking the off sprite turns music back on; the last assertion checks that the volume
        // is back at 1.
        UICamera.DispatchClick(StartedGame.Child(view, "closeMusicSprite"));
        ZS_Entity<ZS_ViewSystemController>.GetEntity().CloseView(ViewNames.SETTING);
        Assert.Equal(0, saved);
        Assert.Equal(0f, volume);
        Assert.True(offShown);
        Assert.Equal(1f, AudioListener.volume);
    }

    [Fact]
    public void SpanishIsKeptAndRegisteredViewsReReadTheirTexts()
    {
        GameObject view = OpenSettings();
        UICamera.DispatchClick(StartedGame.Child(view, "Spanish"));
        LanguageType kept = ZS_Entity<ZS_DataSystemController>.GetEntity().GetDataModule<LanguageDataModule>(DataNames.LANGUAGE).CurrentLanguage;
        string music = game.Label(view, "musicLabel");
        bool marked = StartedGame.Child(view, "SpanishSprite").activeSelf && !StartedGame.Child(view, "englishSprite").activeSelf;

        // Switching back to English undoes the change. The last assertion reads the same label of
        // the still-open view again, showing that it refreshes its text on each change.
        UICamera.DispatchClick(StartedGame.Child(view, "english"));
        ZS_Entity<ZS_ViewSystemController>.GetEntity().CloseView(ViewNames.SETTING);
        Assert.Equal(LanguageType.SPANISH, kept);
        Assert.Equal("Música", music);
        Assert.True(marked);
        Assert.Equal("Music", game.Label(view, "musicLabel"));
    }
}
