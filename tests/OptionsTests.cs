/*
 * Changes the options through taps and slides, then checks the manager values, the PlayerPrefs
 * entries and, after Game.Restart, the widget states read back at the next start. The controls
 * page is reached with OptionsRightButton and a one-second wait. The tests cover the switches, the
 * range of the sensitivity sliders, the controls and language lists, and where the back button
 * returns to.
 */
using UnityEngine;
using Xunit;

public class OptionsTests
{
    [Fact]
    public void SwitchesSlidersAndInvertsAreReadBackAndShownAtTheNextStart()
    {
        Game game = new Game();

        game.Run("tap MainMenuOptionsButton", "tap SoundEffectsSwitch", "tap MusicSwitch", "tap VoicesSwitch", "tap SubtitlesSwitch");
        Assert.False(game.Manager.SoundEffectsOn);
        Assert.False(game.Manager.MusicOn);
        Assert.False(game.Manager.VoicesOn);
        Assert.False(game.Manager.SubtitlesOn);

        game.Run("tap OptionsRightButton", "wait 1", "tap VibrateSwitch",
            "slide HorizontalSensitivitySlider 0.8", "slide VerticalSensitivitySlider 0.3",
            "tap HorizontalInvertSwitch", "tap VerticalInvertSwitch");
        // Turning vibration off also shows up in the log as a vibrator stop.
        Assert.False(game.Manager.VibrateOn);
        Assert.Contains("Vibrator: stop", game.Log.ToString());
        // Touch sensitivity is half the slider value, with the horizontal slider feeding Y and the
        // vertical slider feeding X: 0.8 gives TouchSensitivityY 0.4, and 0.3 gives
        // TouchSensitivityX 0.15.
        Assert.Equal(0.4f, game.Manager.TouchSensitivityY, 4);
        Assert.Equal(0.15f, game.Manager.TouchSensitivityX, 4);
        Assert.True(game.Manager.TouchInvertY);
        Assert.True(game.Manager.TouchInvertX);

        game = game.Restart();
        // At the next start each switch turned off reads state 0 and each invert switch reads
        // state 1. The sliders show the raw values 0.8 and 0.3, not the halved ones.
        Assert.Equal(0, game.Gui.m_soundEffectsSwitch.StateNum);
        Assert.Equal(0, game.Gui.m_musicSwitch.StateNum);
        Assert.Equal(0, game.Gui.m_voicesSwitch.StateNum);
        Assert.Equal(0, game.Gui.m_subtitlesSwitch.StateNum);
        Assert.Equal(0, game.Gui.m_vibrateSwitch.StateNum);
        Assert.Equal(0.8f, game.Gui.m_horizontalSensitivitySlider.Value, 4);
        Assert.Equal(0.3f, game.Gui.m_verticalSensitivitySlider.Value, 4);
        Assert.Equal(1, game.Gui.m_horizontalInvertSwitch.StateNum);
        Assert.Equal(1, game.Gui.m_verticalInvertSwitch.StateNum);
    }

    [Fact]
    public void SlidersKeepToTheirRange()
    {
        Game game = new Game();

        game.Run("tap MainMenuOptionsButton", "tap OptionsRightButton", "wait 1",
            "slide HorizontalSensitivitySlider 1", "slide VerticalSensitivitySlider 0");

        // The stored slider values stay within 0.01 to 0.99: sliding to 1 stores 0.99, and sliding
        // to 0 stores 0.01.
        Assert.Equal(0.99f, PlayerPrefs.GetFloat("ZALRITRA_RS_TouchSensitivityY"), 4);
        Assert.Equal(0.01f, PlayerPrefs.GetFloat("ZALRITRA_RS_TouchSensitivityX"), 4);
    }

    [Fact]
    public void TheControlsListHoldsTouchAndTiltAndWrapsAtBothEnds()
    {
        Game game = new Game();
        UIScrollList list = game.Gui.m_controlsList;

        // The gyroscope and the Xperia Play's d-pad and thumbsticks are gone on this device
        Assert.Equal(2, list.Count);
        Assert.Equal("Touchscreen", list.GetItem(0).Text);
        Assert.Equal("Tilt", list.GetItem(1).Text);
        Assert.False(game.Gui.m_playstationPad);

        game.Run("tap MainMenuOptionsButton", "tap OptionsRightButton", "wait 1",
            "slide HorizontalSensitivitySlider 0.7", "tap PreviousControlsButton");
        // Previous from the first item wraps to Tilt at index 1, and the slider then shows Tilt's
        // own value, 0.5, instead of the 0.7 just set for touch.
        Assert.Equal(1, list.SelectedItem.Index);
        Assert.Equal(RailShooterManager.Controls.Tilt, game.Manager.ControlsType);
        Assert.Equal(0.5f, game.Gui.m_horizontalSensitivitySlider.Value, 4);

        game.Run("slide HorizontalSensitivitySlider 0.6", "tap NextControlsButton");
        // Next from the last item wraps back to Touch, whose 0.7 comes back, while the 0.6 set
        // under Tilt is kept under its own PlayerPrefs key.
        Assert.Equal(0, list.SelectedItem.Index);
        Assert.Equal(RailShooterManager.Controls.Touch, game.Manager.ControlsType);
        Assert.Equal(0.7f, game.Gui.m_horizontalSensitivitySlider.Value, 4);
        Assert.Equal(0.6f, PlayerPrefs.GetFloat("ZALRITRA_RS_TiltSensitivityY"), 4);
    }

    [Fact]
    public void ChoosingALanguageChangesTheTextsAndPersists()
    {
        Game game = new Game();

        game.Run("tap MainMenuOptionsButton", "tap PreviousLanguageButton", "wait 1");
        // Previous from the first language selects French at index 1 and relabels the buttons.
        Assert.Equal("Nouvelle partie", game.Gui.m_playButton.Text);
        Assert.Equal("Retour", game.Gui.m_optionsBackButton.Text);
        Assert.Equal("fr", PlayerPrefs.GetString("ZALRITRA_RS_Language"));

        game = game.Restart();
        Assert.Equal("Nouvelle partie", game.Gui.m_playButton.Text);
        Assert.Equal(1, game.Gui.m_languagesList.SelectedItem.Index);

        game.Run("tap MainMenuOptionsButton", "tap NextLanguageButton", "wait 1");
        Assert.Equal(0, game.Gui.m_languagesList.SelectedItem.Index);
        Assert.Equal("New game", game.Gui.m_playButton.Text);

        // A stored language that isn't available falls back to the first, and the list shows it
        PlayerPrefs.SetString("ZALRITRA_RS_Language", "de");
        game = game.Restart();
        Assert.Equal(0, game.Gui.m_languagesList.SelectedItem.Index);
        Assert.Equal(0.0f, game.Gui.m_languagesList.ScrollPosition);
    }

    [Fact]
    public void BackFromOptionsReturnsToWhereOptionsWasOpened()
    {
        Game game = new Game();

        game.Run("tap MainMenuOptionsButton", "tap OptionsBackButton");
        Assert.Equal("MainMenuPanel", game.Panel);

        game.StartGame();
        game.Run("tap PauseButton", "tap OptionsButton");
        // Options opened from the pause menu go back to it, so Resume then reaches the in-game
        // panel.
        Assert.Equal("OptionsMenuPanel", game.Panel);
        game.Run("tap OptionsBackButton", "tap ResumeGameButton");
        Assert.Equal("InGamePanel", game.Panel);
    }
}
