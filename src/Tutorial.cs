/*
 * Walks the player through firing, reloading, ducking and swapping weapons, one step at a time. A
 * coroutine pulses a button, then polls a flag each frame until GUIManager sets it. After the last
 * step it leaves tutorial mode and switches the GUI to the main game layout. StopTutorial can end
 * it at any step.
 */
using UnityEngine;
using System.Collections;

public class Tutorial : MonoBehaviour
{
    // Set by GUIManager when the player presses the pulsing button
    public bool FireCompleted { get; set; }
    public bool ReloadCompleted { get; set; }
    public bool DuckCompleted { get; set; }
    public bool SwapCompleted { get; set; }
    
    void Awake()
    {
        RailShooterManager.Singleton.Tutorial = this;
    }
    
    public void StartTutorial()
    {
        StartCoroutine(RunTutorial());
    }
    
    public void StopTutorial()
    {
        // Ends RunTutorial at whatever step it is waiting on, then stops all four pulses, since
        // the step reached is not tracked.
        StopAllCoroutines();
        
        GUIManager gui = RailShooterManager.Singleton.GuiManager;
        gui.StopPulseFireButton();
        gui.StopPulseReloadButton();
        gui.StopPulseDuckButton();
        gui.StopPulseSwapButton();
    }
    
    private IEnumerator RunTutorial()
    {
        GUIManager gui = RailShooterManager.Singleton.GuiManager;
        
        // Cleared on each start so presses from an earlier run do not skip steps.
        FireCompleted = false;
        ReloadCompleted = false;
        DuckCompleted = false;
        SwapCompleted = false;
        
        gui.SetUpTutorialUI();
        
        gui.PulseFireButton();
        while (!FireCompleted)
        {
            yield return null;
        }
        
        gui.PulseReloadButton();
        while (!ReloadCompleted)
        {
            yield return null;
        }
        
        gui.PulseDuckButton();
        while (!DuckCompleted)
        {
            yield return null;
        }
        
        // Keeps the player ducked for a second before standing them back up.
        yield return new WaitForSeconds(1.0f);
        RailShooterManager.Singleton.Player.PokeOut();
        
        gui.PulseSwapButton();
        while (!SwapCompleted)
        {
            yield return null;
        }
        
        RailShooterManager.Singleton.IsInTutorialMode = false;
        gui.SetUpMainGameUI();
        
        // The duck step took the duck button away
        gui.RefreshUI();
    }
}
