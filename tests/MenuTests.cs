/*
 * Taps buttons by name, waits simulated seconds and starts games through Game, then checks the
 * panel, list positions, HUD text and manager state. It covers the main menu, new game, tutorial,
 * saved-game resume, chapter select, credits and quit flows. Game.Restart returns a new Game over
 * the same PlayerPrefs, so a value set before it, such as the last completed phase, is what the
 * next start reads.
 */
using UnityEngine;
using Xunit;

public class MenuTests
{
    [Fact]
    public void StartFadesInTheMainMenu()
    {
        Game game = new Game();

        Assert.Equal("MainMenuPanel", game.Panel);
        Assert.Equal("New game", game.Gui.m_playButton.Text);
        Assert.Equal(0, game.Gui.m_mainMenuSwipeList.SelectedItem.Index);
        Assert.False(game.Gui.m_blackFade);
        // Unity objects convert to false when missing, so these two asserts check that the options
        // button has neither a renderer nor a mesh filter.
        Assert.False(game.Gui.m_mainMenuOptionsButton.renderer);
        Assert.False(game.Gui.m_mainMenuOptionsButton.GetComponent<MeshFilter>());
    }

    [Fact]
    public void SwipingTheMainMenuWrapsAtBothEnds()
    {
        Game game = new Game();
        UIScrollList list = game.Gui.m_mainMenuSwipeList;

        game.Run("tap MainMenuSwipeLeftButton", "wait 1");
        // Swiping left from the first item wraps to the last one, index 5, at the end of the
        // scroll range.
        Assert.Equal(5, list.SelectedItem.Index);
        Assert.Equal(1.0f, list.ScrollPosition, 3);

        game.Run("tap MainMenuSwipeRightButton", "wait 1");
        Assert.Equal(0, list.SelectedItem.Index);
        Assert.Equal(0.0f, list.ScrollPosition, 3);

        // The second item: half an item past the first one, centred in the view
        game.Run("tap MainMenuSwipeRightButton", "wait 1");
        Assert.Equal(1, list.SelectedItem.Index);
        // Worked through, the expected position is 13.5 / 72 = 0.1875.
        Assert.Equal((20.0f + 15.0f * 0.5f - 14.0f) / (100.0f - 28.0f), list.ScrollPosition, 3);
    }

    [Fact]
    public void NewGameWithoutTheTutorialShowsTheHud()
    {
        Game game = new Game();

        game.Run("tap PlayButton");
        // Play shows a question first; StartGame without an argument starts without the tutorial,
        // at phase 0 with the TommyGun HUD.
        Assert.Equal("QuestionPanel", game.Panel);
        game.StartGame();

        Assert.False(game.Manager.IsInTutorialMode);
        Assert.Equal(0, game.Manager.GamePlay.CurrentPhase);
        Assert.Equal("weapon TommyGun, bullets 50, magazines 3", game.Host.Hud());
        Assert.True(game.Gui.m_weaponsBoard.controlIsEnabled);
        Assert.True(game.Gui.m_duckCrouchingButton.controlIsEnabled);
        Assert.True(game.Manager.GuiCamera.clearFlags == CameraClearFlags.Depth);
    }

    [Fact]
    public void TheTutorialWalksThroughFireReloadDuckAndSwap()
    {
        Game game = new Game();
        // StartGame(true) starts the tutorial, which keeps the weapons board disabled until the
        // swap step.
        game.StartGame(true);
        Tutorial tutorial = game.Manager.Tutorial;

        Assert.True(game.Manager.IsInTutorialMode);
        Assert.False(game.Gui.m_weaponsBoard.controlIsEnabled);

        game.Run("press FireReloadButton", "release FireReloadButton");
        Assert.True(tutorial.FireCompleted);
        Assert.False(tutorial.ReloadCompleted);

        // A second press and release of the same button, after a 0.2 s wait, completes the reload
        // step.
        game.Run("wait 0.2", "press FireReloadButton", "release FireReloadButton");
        Assert.True(tutorial.ReloadCompleted);

        game.Run("wait 0.2", "press DuckCrouchingButton", "release DuckCrouchingButton");
        Assert.True(tutorial.DuckCompleted);
        Assert.True(game.Manager.Player.IsDucking);

        // The swap ends the tutorial: the player stands up, the weapons board is enabled, and the
        // HUD shows the pistol with 12 bullets.
        game.Run("wait 1.5", "tap WeaponsBoard", "wait 0.2");
        Assert.True(tutorial.SwapCompleted);
        Assert.False(game.Manager.Player.IsDucking);
        Assert.False(game.Manager.IsInTutorialMode);
        Assert.True(game.Gui.m_weaponsBoard.controlIsEnabled);
        Assert.Equal("weapon Pistol, bullets 12, magazines 3", game.Host.Hud());
    }

    [Fact]
    public void ResumeIsEnabledOnlyWithASavedGameAndLoadsIt()
    {
        Game game = new Game();
        game.Run("tap ResumeFromSavedGameButton");
        // Without a saved phase the button is disabled, and tapping it leaves the main menu shown.
        Assert.False(game.Gui.m_resumeFromSavedGameButton.controlIsEnabled);
        Assert.Equal("MainMenuPanel", game.Panel);

        PlayerPrefs.SetInt("ZALRITRA_RS_LastCompletedPhase", 27);
        game = game.Restart();
        Assert.True(game.Gui.m_resumeFromSavedGameButton.controlIsEnabled);

        game.Run("tap ResumeFromSavedGameButton", "wait 3");
        Assert.Equal("InGamePanel", game.Panel);
        // The game resumes at the stored phase itself, 27, not at the phase after it.
        Assert.Equal(27, game.Manager.GamePlay.CurrentPhase);
    }

    [Theory]
    [InlineData("FirstShootoutChapterButton", 1)]
    [InlineData("TellerChapterButton", 13)]
    [InlineData("ManagerChapterButton", 20)]
    [InlineData("BoardRoomChapterButton", 27)]
    [InlineData("ElevatorChapterButton", 39)]
    [InlineData("IrishChapterButton", 47)]
    [InlineData("BankSurroundedChapterButton", 53)]
    public void EachChapterStartsItsPhase(string button, int phase)
    {
        Game game = new Game();

        game.Run("tap ChaptersButton", "tap " + button, "wait 3");

        Assert.Equal("InGamePanel", game.Panel);
        // Each chapter button starts at a fixed phase; for example, BoardRoom starts at 27, the
        // same phase the resume test stores.
        Assert.Equal(phase, game.Manager.GamePlay.CurrentPhase);
    }

    [Fact]
    public void CreditsRollAndTheBackButtonsReturnToTheMainMenu()
    {
        Game game = new Game();

        game.Run("tap CreditsButton", "wait 2");
        Assert.Equal("CreditsPanel", game.Panel);
        // Two seconds of rolling moves the credits list past 0.04 of its scroll range.
        Assert.True(game.Gui.m_creditsRollList.ScrollPosition > 0.04f);
        game.Run("tap CreditsBackButton");
        Assert.Equal("MainMenuPanel", game.Panel);

        game.Run("tap ChaptersButton", "tap ChaptersBackButton");
        Assert.Equal("MainMenuPanel", game.Panel);

        game.Run("tap PlayButton", "tap QuestionBackButton");
        Assert.Equal("MainMenuPanel", game.Panel);
    }

    [Fact]
    public void QuitAsksForConfirmation()
    {
        Game game = new Game();

        game.Run("tap QuitButton", "tap QuitCancelButton");
        Assert.Equal("MainMenuPanel", game.Panel);
        // QuitRequested is read on the Engine type, not on this Game; cancelling leaves it false
        // and confirming sets it.
        Assert.False(Engine.QuitRequested);

        game.Run("tap QuitButton", "tap QuitConfirmButton");
        Assert.True(Engine.QuitRequested);
    }
}
