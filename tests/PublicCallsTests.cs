/*
 * Invokes GUIManager methods by name through call commands after StartGame and checks their
 * visible effects. These include the HUD text, the crosshair and shake indicator states, the red
 * tint alpha, splatter visibility, button scale, and control positions in cut-scene and off-screen
 * modes. The waits let the timed animations finish before each check.
 */
using UnityEngine;
using Xunit;

// The calls that the game's other parts make on GUIManager
public class PublicCallsTests
{
    [Fact]
    public void TheWeaponHudShowsBulletsMagazinesAndThePlusSign()
    {
        Game game = new Game();
        game.StartGame();

        game.Run("call SetCurrentWeapon Pistol 7 5");
        // Five magazines are shown as 3 followed by a plus sign.
        Assert.Equal("weapon Pistol, bullets 7, magazines 3 +", game.Host.Hud());

        game.Run("call SetAmmoCount 12 2");
        Assert.Equal("weapon Pistol, bullets 12, magazines 2", game.Host.Hud());

        game.Run("call TakeOutOneBullet");
        Assert.Equal("weapon Pistol, bullets 11, magazines 2", game.Host.Hud());

        game.Run("call SetCurrentWeapon RifleGrenade 3 1");
        // The RifleGrenade weapon is shown as Rifle in the HUD.
        Assert.Equal("weapon Rifle, bullets 3, magazines 1", game.Host.Hud());
    }

    [Fact]
    public void CrosshairDamageAndBloodSplatter()
    {
        Game game = new Game();
        game.StartGame();
        UIButton crosshair = game.Gui.m_crosshair;

        // The flags pick the state: true alone gives ACTIVE, false false true gives OVER, false
        // true hides it, and true true shows it disabled.
        game.Run("call ShowCrosshair true");
        Assert.Equal(UIButton.CONTROL_STATE.ACTIVE, crosshair.controlState);
        game.Run("call ShowCrosshair false false true");
        Assert.Equal(UIButton.CONTROL_STATE.OVER, crosshair.controlState);
        game.Run("call ShowCrosshair false true");
        Assert.True(crosshair.IsHidden());
        game.Run("call ShowCrosshair true true");
        Assert.False(crosshair.IsHidden());
        Assert.False(crosshair.controlIsEnabled);
        game.Run("call HideCrosshair");
        Assert.True(crosshair.IsHidden());

        game.Run("call SetDamage 0.5");
        // The red tint alpha is 0.4 times the damage: 0.5 gives 0.2, and 0.25 with the extra flag
        // gives 0.1 after 0.3 s.
        Assert.Equal(0.2f, game.Gui.m_redTintRenderer.material.color.a, 4);
        game.Run("call SetDamage 0.25 true", "wait 0.3");
        Assert.Equal(0.1f, game.Gui.m_redTintRenderer.material.color.a, 4);

        game.Run("call BloodSplatter", "wait 0.2");
        // Splatter 1 appears within 0.2 s at above half opacity and is hidden again 0.8 s later.
        Assert.False(game.Gui.m_splatters[1].IsHidden());
        Assert.True(game.Gui.m_splatters[1].color.a > 0.5f);
        game.Run("wait 0.8");
        Assert.True(game.Gui.m_splatters[1].IsHidden());
    }

    [Fact]
    public void TheShakeIndicatorPlaysThenDisablesItself()
    {
        Game game = new Game();
        game.StartGame();
        UIButton indicator = game.Gui.m_shakeIndicator;

        game.Run("call PlayShakeIndicator", "wait 0.05");
        Assert.False(indicator.IsHidden());
        Assert.Equal(UIButton.CONTROL_STATE.NORMAL, indicator.controlState);
        Assert.NotEqual(0.0f, indicator.transform.localEulerAngles.x);

        game.Run("call StopShakeIndicator true");
        // Stopping with true first leaves the indicator ACTIVE; a second later it is hidden and
        // DISABLED.
        Assert.Equal(UIButton.CONTROL_STATE.ACTIVE, indicator.controlState);
        game.Run("wait 1");
        Assert.True(indicator.IsHidden());
        Assert.Equal(UIButton.CONTROL_STATE.DISABLED, indicator.controlState);
    }

    [Fact]
    public void PulsesScaleAButtonUntilStopped()
    {
        Game game = new Game();
        game.StartGame();
        Transform board = game.Gui.m_weaponsBoard.transform;

        game.Run("call PulseSwapButton", "wait 0.4");
        Assert.NotEqual(1.0f, board.localScale.x);

        game.Run("call StopPulseSwapButton", "wait 1");
        // Within a second of stopping the pulse, the board's scale is back to 1.
        Assert.Equal(1.0f, board.localScale.x, 4);
    }

    [Fact]
    public void CutSceneModeAndTheOnScreenGuiTakeTheControlsAway()
    {
        Game game = new Game();
        game.StartGame();
        Transform duck = game.Gui.m_duckButtonsParent.transform;
        Transform fire = game.Gui.m_fireReloadButton.transform;
        float duckX = duck.position.x;
        float fireX = fire.position.x;

        game.Run("call IsInCutSceneMode true", "wait 0.6");
        Assert.False(game.Gui.m_fireReloadButton.gameObject.active);
        Assert.False(game.Gui.m_duckButtonsParent.active);
        Assert.False(game.Gui.m_weaponsBoard.gameObject.active);
        // After 0.6 s, cut-scene mode has disabled the fire, duck and weapon controls and moved
        // the top stripe to y 1.39.
        Assert.Equal(1.39f, game.Gui.m_cutsceneTopStripe.transform.position.y, 3);
        game.Run("call IsInCutSceneMode false");
        Assert.True(game.Gui.m_fireReloadButton.gameObject.active);

        game.Run("call SetOnScreenGUI false", "wait 0.5");
        // Hiding the on-screen GUI slides the duck buttons 11 units left and the fire button 11
        // units right; showing it again puts them back.
        Assert.Equal(duckX - 11.0f, duck.position.x, 3);
        Assert.Equal(fireX + 11.0f, fire.position.x, 3);

        game.Run("call EnableFireButton", "call SetOnScreenGUI true", "wait 0.5");
        Assert.Equal(duckX, duck.position.x, 3);
        Assert.Equal(fireX, fire.position.x, 3);
    }
}
