/*
 * Tests of play once a game has started from the main menu. Each test starts a fresh game, drives
 * it through the host's commands (press, release, tap, wait and call) and checks the HUD text, the
 * weapons' counters, the current panel, the time scale and the buttons. Where the result depends
 * on frame timing during a wait, a range is checked instead of an exact count.
 */
using System.IO;
using UnityEngine;
using Xunit;

public class InGameTests
{
    [Fact]
    public void FiringTakesBulletsOffTheHudAtTheWeaponsRate()
    {
        Game game = new Game();
        game.StartGame();
        GenericWeapon tommyGun = game.Manager.GamePlay.m_availableWeapons[0];

        // Held for one second, the tommy gun fires 9 to 12 shots, a range that allows for frame
        // timing. Each shot comes out of the 50-round clip, while the magazine count stays at 3.
        game.Run("press FireReloadButton 800 60", "wait 1", "release FireReloadButton");

        Assert.InRange(tommyGun.ShotsFired, 9, 12);
        Assert.Equal(50 - tommyGun.ShotsFired, tommyGun.BulletsInCurrentClip);
        Assert.Equal("weapon TommyGun, bullets " + tommyGun.BulletsInCurrentClip + ", magazines 3", game.Host.Hud());
        Assert.False(game.Gui.IsPlayerFiring);
    }

    [Fact]
    public void FiringStopsWhenNoTouchIsHeldOnTheFireCorner()
    {
        Game game = new Game();
        game.StartGame();

        // Pressed with 100 300 rather than the 800 60 of the other tests, the button gives only
        // one or two shots and then firing stops, even though the button is never released.
        game.Run("press FireReloadButton 100 300", "wait 1");

        Assert.False(game.Gui.IsPlayerFiring);
        Assert.InRange(game.Manager.GamePlay.m_availableWeapons[0].ShotsFired, 1, 2);
    }

    [Fact]
    public void DuckingTurnsFireIntoReloadUntilThePlayerPokesOut()
    {
        Game game = new Game();
        game.StartGame();
        // A short burst first empties part of the clip, so the reload below has something to
        // refill.
        game.Run("press FireReloadButton 800 60", "wait 0.5", "release FireReloadButton");

        game.Run("press DuckCrouchingButton");
        Assert.True(game.Manager.Player.IsDucking);
        // Ducking shows the reload button, and a tap on the fire button then reloads instead of
        // firing. After it the clip shows 50 again and the bullets left fall within the range
        // checked.
        Assert.False(game.Gui.m_reloadButton.IsHidden());

        game.Run("tap FireReloadButton");
        Assert.Equal("weapon TommyGun, bullets 50, magazines 3", game.Host.Hud());
        Assert.InRange(game.Manager.GamePlay.m_availableWeapons[0].BulletsLeft, 101, 149);

        game.Run("release DuckCrouchingButton");
        Assert.False(game.Manager.Player.IsDucking);
        Assert.True(game.Gui.m_reloadButton.IsHidden());
        // Rising hides the reload button again, and one duck adds exactly one to the duck counter.
        Assert.Equal(1, game.Manager.StatisticsManager.DuckCounter);
    }

    [Fact]
    public void SwapGoesThroughTheFourWeapons()
    {
        Game game = new Game();
        game.StartGame();

        // Each tap on the weapons board moves to the next weapon in the order tommy gun, pistol,
        // rifle, shotgun and back to the tommy gun. Each one shows a full clip: 50, 12, 5 and 2.
        game.Run("tap WeaponsBoard");
        Assert.Equal("weapon Pistol, bullets 12, magazines 3", game.Host.Hud());
        game.Run("tap WeaponsBoard");
        Assert.Equal("weapon Rifle, bullets 5, magazines 3", game.Host.Hud());
        game.Run("tap WeaponsBoard");
        Assert.Equal("weapon Shotgun, bullets 2, magazines 3", game.Host.Hud());
        game.Run("tap WeaponsBoard");
        Assert.Equal("weapon TommyGun, bullets 50, magazines 3", game.Host.Hud());
    }

    [Fact]
    public void PauseStopsTimeAndTheMusicAndResumeBringsThemBack()
    {
        Game game = new Game();
        game.StartGame();
        // The music checked is the first audio source under the ambient loop manager.
        AudioSource music = game.Manager.AmbientLoopManager.GetComponentsInChildren<AudioSource>()[0];

        game.Run("tap PauseButton");
        Assert.Equal("PauseMenuPanel", game.Panel);
        Assert.Equal(0.0f, Time.timeScale);
        Assert.False(music.isPlaying);
        // Pausing freezes time, stops the music and disables the fire button, and resuming
        // restores all three.
        Assert.False(game.Gui.m_fireReloadButton.controlIsEnabled);

        game.Run("tap ResumeGameButton");
        Assert.Equal("InGamePanel", game.Panel);
        Assert.Equal(1.0f, Time.timeScale);
        Assert.True(music.isPlaying);
        Assert.True(game.Gui.m_fireReloadButton.controlIsEnabled);
    }

    [Fact]
    public void LosingFocusSavesAndPauses()
    {
        Game game = new Game();
        game.StartGame();

        // A false focus event pauses the game and writes the prefs, so the prefs file exists
        // afterwards.
        game.Run("call OnApplicationFocus false");

        Assert.Equal("PauseMenuPanel", game.Panel);
        Assert.True(File.Exists(game.PrefsPath));
    }

    [Fact]
    public void RestartStartsAFreshGame()
    {
        Game game = new Game();
        game.StartGame();
        game.Manager.StatisticsManager.HeadShots = 4;
        game.Run("press FireReloadButton 800 60", "wait 0.5", "release FireReloadButton", "tap WeaponsBoard");

        // The shots, the head shots and the weapon swap made before the restart must all be
        // undone: the counters go back to 0 and the tommy gun has a full clip again.
        game.Run("tap PauseButton", "tap RestartButton", "wait 3");

        Assert.Equal("InGamePanel", game.Panel);
        Assert.Equal(1.0f, Time.timeScale);
        Assert.Equal(0, game.Manager.StatisticsManager.HeadShots);
        Assert.Equal(0, game.Manager.GamePlay.m_availableWeapons[0].ShotsFired);
        Assert.Equal("weapon TommyGun, bullets 50, magazines 3", game.Host.Hud());
    }

    [Fact]
    public void ExitLeavesTheGameForTheMainMenu()
    {
        Game game = new Game();
        game.StartGame();
        Assert.False(game.Gui.m_heistBackground);

        game.Run("tap PauseButton", "tap PauseExitButton");

        Assert.Equal("MainMenuPanel", game.Panel);
        // Exiting drops the player, turns the heist background back on and sets the time scale
        // from the pause menu's 0 back to 1.
        Assert.Null(game.Manager.Player);
        Assert.True(game.Gui.m_heistBackground);
        Assert.Equal(1.0f, Time.timeScale);
    }

    [Fact]
    public void LastCheckpointLoadsTheLastCompletedPhase()
    {
        Game game = new Game();
        game.StartGame();
        PlayerPrefs.SetInt("ZALRITRA_RS_LastCompletedPhase", 20);

        // The failed menu sets the time scale to 0. Loading the checkpoint starts the game at
        // phase 20 and sets the time scale back to 1.
        game.Run("call ShowFailedMenu", "tap LastCheckpointButton", "wait 3");

        Assert.Equal("InGamePanel", game.Panel);
        Assert.Equal(20, game.Manager.GamePlay.CurrentPhase);
        Assert.Equal(1.0f, Time.timeScale);
    }
}
