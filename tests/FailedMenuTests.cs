/*
 * Tests of the failure menu. Each test starts a game, then sets counters on the statistics manager
 * or on the weapons, shows the menu and reads the texts the menu fills in. Per-weapon figures are
 * read from cloned stats prefabs under the failed panel, found by weapon name and stat name. The
 * message tests show the menu many times and collect the texts, because one showing gives just one
 * of the messages that fit. The last test follows the end credits into the same panel and then on
 * to the main menu.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using Xunit;

public class FailedMenuTests
{
    /// <summary>
    /// Finds the child named after the weapon plus "StatsPrefab(Clone)", then that child's child
    /// named after the stat, and returns that label's text. An unknown name makes FindChild return
    /// null, and the next call in the chain then throws.
    /// </summary>
    static string Stat(GUIManager gui, string weapon, string stat)
    {
        return gui.m_failedPanel.transform.FindChild(weapon + "StatsPrefab(Clone)").FindChild(stat).GetComponent<SpriteText>().Text;
    }

    [Fact]
    public void DyingShowsTheStatisticsAndAMessage()
    {
        Game game = new Game();
        game.StartGame();
        StatisticsManager stats = game.Manager.StatisticsManager;
        stats.HeadShots = 3;
        stats.UpperBodyShots = 2;
        stats.LegsShots = 1;
        stats.AmmoBoxesPickedUp = 2;
        stats.BrokenVases = 1;
        stats.BrokenGlasses = 2;

        game.Run("call ShowFailedMenu");

        Assert.Equal("FailedPanel", game.Panel);
        // The menu freezes the game with a time scale of 0 and hides its next button here, unlike
        // after the credits.
        Assert.Equal(0.0f, Time.timeScale);
        Assert.True(game.Gui.m_failedNextButton.IsHidden());
        Assert.Equal("3", game.Gui.m_headShotsStats.Text);
        Assert.Equal("2", game.Gui.m_torsoShotsStats.Text);
        Assert.Equal("1", game.Gui.m_legsShotsStats.Text);
        Assert.Equal("2", game.Gui.m_ammoStats.Text);
        Assert.Equal("270", game.Gui.m_damageStats.Text);
        // The text is passed first, so this checks that the shown message is one of these two.
        Assert.Contains(game.Gui.m_failedMessage.Text, new[] { "Heads will roll", "Tommy is my gun" });
    }

    [Fact]
    public void AccuracyAndTimeAreFormattedPerWeapon()
    {
        Game game = new Game();
        game.StartGame();
        GenericWeapon[] weapons = game.Manager.GamePlay.m_availableWeapons;
        weapons[0].ShotsFired = 8;
        weapons[0].ShotsToEnemies = 2;
        weapons[0].ShotsToGrenades = 1;
        weapons[0].ShotsToBreakableProps = 1;
        weapons[0].TimeActive = 3725.0f;
        weapons[1].ShotsFired = 3;
        weapons[1].ShotsToEnemies = 1;
        weapons[1].TimeActive = 59.6f;

        game.Gui.ShowFailedMenu();

        // Accuracy counts hits on enemies, grenades and breakable props. For the tommy gun that is
        // (2 + 1 + 1) / 8 = 50.0%, and for the pistol 1 / 3 = 33.3%. The rifle fired nothing and
        // shows 0.0% rather than failing.
        Assert.Equal("50.0%", Stat(game.Gui, "Tommy", "Accuracy"));
        // Times of an hour or more read h:mm:ss, so 3725 s is 1 h 2 min 5 s. Shorter times read
        // mm:ss, and 59.6 s gives 00:59, so seconds are cut, not rounded.
        Assert.Equal("1:02:05", Stat(game.Gui, "Tommy", "Time"));
        Assert.Equal("33.3%", Stat(game.Gui, "Pistol", "Accuracy"));
        Assert.Equal("00:59", Stat(game.Gui, "Pistol", "Time"));
        Assert.Equal("0.0%", Stat(game.Gui, "Rifle", "Accuracy"));
        Assert.Equal("00:00", Stat(game.Gui, "Shotgun", "Time"));
    }

    [Fact]
    public void TheMessageFollowsWhatThePlayerDidMost()
    {
        Game game = new Game();
        game.StartGame();

        // Each call restores the default settings and sets one picked-up ammo box, which keeps the
        // ammo message out unless a setup sets the count back to 0. It then applies the setup,
        // shows the menu 40 times and returns every distinct message seen.
        Func<Action<StatisticsManager>, HashSet<string>> messages = setup =>
        {
            game.Manager.SetDefaultGameSettings();
            game.Manager.StatisticsManager.AmmoBoxesPickedUp = 1;
            setup(game.Manager.StatisticsManager);
            HashSet<string> shown = new HashSet<string>();
            for (int i = 0; i < 40; ++i)
            {
                game.Gui.ShowFailedMenu();
                shown.Add(game.Gui.m_failedMessage.Text);
            }
            return shown;
        };
        GenericWeapon[] weapons = game.Manager.GamePlay.m_availableWeapons;

        // With no ammo picked up, only the ammo message and the tommy-gun one ever appear.
        // Likewise, 3 head shots out of 4 hits on enemies give only the head-shot message and the
        // tommy-gun one.
        Assert.Equal(new HashSet<string> { "Pickup ammo, you amateur", "Tommy is my gun" }, messages(s => s.AmmoBoxesPickedUp = 0));
        Assert.Equal(new HashSet<string> { "Heads will roll", "Tommy is my gun" },
            messages(s => { weapons[0].ShotsToEnemies = 4; s.HeadShots = 3; s.UpperBodyShots = 1; }));
        Assert.Contains("Leave 'em legless", messages(s => { weapons[0].ShotsToEnemies = 4; s.HeadShots = 1; s.UpperBodyShots = 2; s.LegsShots = 5; }));
        Assert.Contains("Bang bang body shots", messages(s => { weapons[0].ShotsToEnemies = 4; s.HeadShots = 1; s.UpperBodyShots = 5; s.LegsShots = 2; }));
        Assert.Contains("Duck for cover!", messages(s => s.DuckCounter = 6));
        Assert.Contains("The Fidgeter", messages(s => s.CoverPointSwitches = 6));
        Assert.Contains("Trash the place", messages(s => s.BrokenMugs = 15));
        Assert.Contains("Hand guns are handy", messages(s => weapons[1].TimeActive = 100.0f));

        // Grenades count only once the grenade phases have been reached
        Assert.DoesNotContain("Shoot da boom boom", messages(s => s.GrenadesShot = 3));
        // Recording phase 52 as completed lets the next call show the grenade message, and the
        // value stays in the prefs for the two grenade checks after it.
        PlayerPrefs.SetInt("ZALRITRA_RS_LastCompletedPhase", 52);
        Assert.Contains("Shoot da boom boom", messages(s => s.GrenadesShot = 3));
        Assert.Contains("Facial explosion", messages(s => s.GrenadesInTheFace = 3));
        Assert.Contains("Sidestep death", messages(s => s.GrenadesDodged = 3));
    }

    [Fact]
    public void EndCreditsRollThenShowTheStatisticsAndLeadToTheMainMenu()
    {
        Game game = new Game();
        game.StartGame();
        // Phase 53 is recorded first, so the checks below show that the credits reset it to 0 and
        // disable resuming a saved game.
        PlayerPrefs.SetInt("ZALRITRA_RS_LastCompletedPhase", 53);

        game.Run("call EndCredits");
        Assert.Equal("CreditsPanel", game.Panel);
        Assert.True(game.Gui.m_creditsBackButton.IsHidden());
        Assert.True(game.Gui.m_creditsNextButton.IsHidden());
        Assert.Equal(0, PlayerPrefs.GetInt("ZALRITRA_RS_LastCompletedPhase"));
        Assert.False(game.Gui.m_resumeFromSavedGameButton.controlIsEnabled);

        // The tap after 56 seconds of credits leads to the failed panel. That panel is reused here
        // for the closing message, with its exit button hidden.
        game.Run("wait 56", "tap CreditsNextButton");
        Assert.Equal("FailedPanel", game.Panel);
        Assert.Equal("To be continued...", game.Gui.m_failedMessage.Text);
        Assert.True(game.Gui.m_failedExitButton.IsHidden());

        game.Run("tap FailedNextButton");
        Assert.Equal("MainMenuPanel", game.Panel);
        // Leaving for the main menu shows the exit button again.
        Assert.False(game.Gui.m_failedExitButton.IsHidden());
    }
}
