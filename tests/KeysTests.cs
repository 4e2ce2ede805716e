/*
 * Drives the game with scripted key names through Game.Run, then checks the resulting panel,
 * switch and slider state. Arrow keys move the selection, Return accepts, Escape backs out, and
 * Menu and Pause open and close the pause menu. Passing the device string R800i to the Game
 * constructor adds the D-Pad and Thumbstick control types and the pad hints.
 */
using Xunit;

// The phone's keys, as XperiaInput reads them, and the Xperia Play
public class KeysTests
{
    [Fact]
    public void TheDpadBrowsesAndCrossAcceptsMenuItems()
    {
        Game game = new Game();

        game.Run("key RightArrow", "key RightArrow", "key Return");
        // Two steps right from the first main menu item, then Return, opens the chapters panel.
        Assert.Equal("ChaptersPanel", game.Panel);

        game.Run("key UpArrow", "key Return");
        Assert.Equal("MainMenuPanel", game.Panel);

        game.Run("key RightArrow", "key Return");
        Assert.Equal("OptionsMenuPanel", game.Panel);
        game.Run("key DownArrow", "key LeftArrow");
        // Down reaches the sound effects switch, Left turns it off (state 0), and Right turns it
        // back on (state 1).
        Assert.Equal(0, game.Gui.m_soundEffectsSwitch.StateNum);
        game.Run("key RightArrow");
        Assert.Equal(1, game.Gui.m_soundEffectsSwitch.StateNum);

        // Left on the category switcher turns to the controls page, where the sliders move in steps
        game.Run("key UpArrow", "key LeftArrow", "wait 1",
            "key DownArrow", "key DownArrow", "key DownArrow", "key RightArrow");
        // One Right step puts the slider at 0.55, while the manager's touch value is half of it,
        // 0.275.
        Assert.Equal(0.55f, game.Gui.m_horizontalSensitivitySlider.Value, 4);
        Assert.Equal(0.275f, game.Manager.TouchSensitivityY, 4);
    }

    [Fact]
    public void TheBackMenuAndStartKeys()
    {
        Game game = new Game();

        game.Run("tap QuitButton", "key Escape");
        Assert.Equal("MainMenuPanel", game.Panel);
        game.Run("tap PlayButton", "key Escape");
        Assert.Equal("MainMenuPanel", game.Panel);

        game.StartGame();
        game.Run("key Menu");
        Assert.Equal("PauseMenuPanel", game.Panel);
        game.Run("key Escape");
        Assert.Equal("InGamePanel", game.Panel);
        game.Run("key Pause");
        Assert.Equal("PauseMenuPanel", game.Panel);
        game.Run("key Pause");
        Assert.Equal("InGamePanel", game.Panel);
    }

    [Fact]
    public void OnTheXperiaPlayTheDpadIsAControlsTypeAndThePadShowsTheHints()
    {
        Game game = new Game(null, "R800i");
        UIScrollList list = game.Gui.m_controlsList;
        Assert.Equal(4, list.Count);
        Assert.Equal("D-Pad", list.GetItem(2).Text);
        Assert.Equal("Thumbstick", list.GetItem(3).Text);

        game.Run("tap MainMenuOptionsButton", "tap OptionsRightButton", "wait 1",
            "tap NextControlsButton", "tap NextControlsButton", "slide HorizontalSensitivitySlider 0.8");
        Assert.Equal(RailShooterManager.Controls.DPad, game.Manager.ControlsType);
        // On the d-pad type the slider value reaches the manager unhalved: 0.8 gives
        // DpadSensitivityY 0.8.
        Assert.Equal(0.8f, game.Manager.DpadSensitivityY, 4);

        game = game.Restart();
        // The new Game from Restart reads the stored choice back, so the D-Pad item stays selected
        // with its slider at 0.8.
        Assert.Equal(2, game.Gui.m_controlsList.SelectedItem.Index);
        Assert.Equal(0.8f, game.Gui.m_horizontalSensitivitySlider.Value, 4);

        game.Run("gamepad open");
        game.StartGame(true);
        Assert.Contains("PlaystationPad, lit: PlayStationRightShoulder", game.Host.Show());
    }
}
