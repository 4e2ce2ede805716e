using UnityEngine;
using System.Collections;

public class Tutorial : MonoBehaviour
{
    // Set by GUIManager when the player presses the pulsing button
    private bool m_fireCompleted = false;
    public bool FireCompleted
    {
        get { return m_fireCompleted; }
        set { m_fireCompleted = value; }
    }
    
    private bool m_reloadCompleted = false;
    public bool ReloadCompleted
    {
        get { return m_reloadCompleted; }
        set { m_reloadCompleted = value; }
    }
    
    private bool m_duckCompleted = false;
    public bool DuckCompleted
    {
        get { return m_duckCompleted; }
        set { m_duckCompleted = value; }
    }
    
    private bool m_swapCompleted = false;
    public bool SwapCompleted
    {
        get { return m_swapCompleted; }
        set { m_swapCompleted = value; }
    }
    
    void Awake()
    {
        RailShooterManager.Singleton.Tutorial = this;
    }
    
    public void StartTutorial()
    {
        StopAllCoroutines();
        StartCoroutine(RunTutorial());
    }
    
    public void StopTutorial()
    {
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
        
        m_fireCompleted = false;
        m_reloadCompleted = false;
        m_duckCompleted = false;
        m_swapCompleted = false;
        
        gui.SetUpTutorialUI();
        
        gui.PulseFireButton();
        while (!m_fireCompleted)
        {
            yield return null;
        }
        
        gui.PulseReloadButton();
        while (!m_reloadCompleted)
        {
            yield return null;
        }
        
        gui.PulseDuckButton();
        while (!m_duckCompleted)
        {
            yield return null;
        }
        
        yield return new WaitForSeconds(1.0f);
        RailShooterManager.Singleton.Player.PokeOut();
        
        gui.PulseSwapButton();
        while (!m_swapCompleted)
        {
            yield return null;
        }
        
        RailShooterManager.Singleton.IsInTutorialMode = false;
        gui.SetUpMainGameUI();
        
        // The duck step took the duck button away
        gui.RefreshUI();
    }
}
