/*
 * Holds game-wide state in one lazily created instance: the scene components that register
 * themselves from Awake, the statistics for the current game and the player's options. The
 * instance lives in a static field, so it outlasts scene loads, and references from the menu and
 * from the level sit side by side. UpdateOptionsStates must run before the option properties mean
 * anything; until then they hold their type defaults of false, zero and Touch.
 */
using UnityEngine;

public class RailShooterManager
{
    public enum Controls
    {
        Touch,
        Tilt,
        DPad,
        Thumbsticks,
        Gyroscope
    }
    
    private static RailShooterManager m_singleton = null;
    public static RailShooterManager Singleton
    {
        get
        {
            // Created on first read and reused after that, so every caller of Singleton shares it.
            if (m_singleton == null)
            {
                m_singleton = new RailShooterManager();
            }
            
            return m_singleton;
        }
    }
    
    // Menu scene
    public GUIManager GuiManager { get; set; }
    public Camera GuiCamera { get; set; }
    public UIButton DuckButton { get; set; }
    public MessageDisplayer SubtitlesDisplay { get; set; }
    public MessageDisplayer InstructionsDisplay { get; set; }
    public XperiaInput XperiaInput { get; set; }
    
    // Game level
    public Player Player { get; set; }
    public GamePlay GamePlay { get; set; }
    public Tutorial Tutorial { get; set; }
    public AmbientLoopManager AmbientLoopManager { get; set; }
    public SoundEffectsManager SoundEffectsManager { get; set; }
    
    public Area BackHallway { get; set; }
    public Area BankDoors { get; set; }
    public Area Elevator { get; set; }
    public Area MainHall { get; set; }
    public Area Street { get; set; }
    public Area Van { get; set; }
    public Area Vault { get; set; }
    public Area InsideCivilians { get; set; }
    
    public GameObject Carol { get; set; }
    public GameObject WildBill { get; set; }
    public GameObject Michael { get; set; }
    
    /// <summary>
    /// Tutorial clears this when its last step is done.
    /// </summary>
    public bool IsInTutorialMode { get; set; }
    
    // Read from the menu scene before any level exists
    public StatisticsManager StatisticsManager { get; private set; } = new StatisticsManager();
    
    // Options, read from PlayerPrefs by UpdateOptionsStates
    public bool SoundEffectsOn { get; private set; }
    public bool VoicesOn { get; private set; }
    public bool MusicOn { get; private set; }
    public bool VibrateOn { get; private set; }
    public bool SubtitlesOn { get; private set; }
    public Controls ControlsType { get; private set; }
    public float TouchSensitivityX { get; private set; }
    public float TouchSensitivityY { get; private set; }
    public float TiltSensitivityX { get; private set; }
    public float TiltSensitivityY { get; private set; }
    public float DpadSensitivityX { get; private set; }
    public float DpadSensitivityY { get; private set; }
    public float ThumbsticksSensitivityX { get; private set; }
    public float ThumbsticksSensitivityY { get; private set; }
    public bool TouchInvertX { get; private set; }
    public bool TouchInvertY { get; private set; }
    public bool TiltInvertX { get; private set; }
    public bool TiltInvertY { get; private set; }
    public bool DpadInvertX { get; private set; }
    public bool DpadInvertY { get; private set; }
    public bool ThumbsticksInvertX { get; private set; }
    public bool ThumbsticksInvertY { get; private set; }
    
    public void UpdateOptionsStates()
    {
        // Any stored value other than 1 reads as off, and every toggle defaults to on.
        SoundEffectsOn = PlayerPrefs.GetInt("ZALRITRA_RS_SoundEffects", 1) == 1;
        VoicesOn = PlayerPrefs.GetInt("ZALRITRA_RS_Voices", 1) == 1;
        MusicOn = PlayerPrefs.GetInt("ZALRITRA_RS_Music", 1) == 1;
        VibrateOn = PlayerPrefs.GetInt("ZALRITRA_RS_Vibrate", 1) == 1;
        SubtitlesOn = PlayerPrefs.GetInt("ZALRITRA_RS_Subtitles", 1) == 1;
        
        // The stored int is cast straight to Controls by declaration order, from 0 for Touch up to
        // 4 for Gyroscope, so reordering the enum changes what saved settings mean.
        ControlsType = (Controls)PlayerPrefs.GetInt("ZALRITRA_RS_Controls", (int)Controls.Touch);
        
        // The touch sliders show TouchSensitivity * 2
        TouchSensitivityX = PlayerPrefs.GetFloat("ZALRITRA_RS_TouchSensitivityX", 0.5f) * 0.5f;
        // As with X, the stored default of 0.5 becomes a sensitivity of 0.25.
        TouchSensitivityY = PlayerPrefs.GetFloat("ZALRITRA_RS_TouchSensitivityY", 0.5f) * 0.5f;
        // The other schemes use the stored value as it is, 0.5 by default.
        TiltSensitivityX = PlayerPrefs.GetFloat("ZALRITRA_RS_TiltSensitivityX", 0.5f);
        TiltSensitivityY = PlayerPrefs.GetFloat("ZALRITRA_RS_TiltSensitivityY", 0.5f);
        DpadSensitivityX = PlayerPrefs.GetFloat("ZALRITRA_RS_DpadSensitivityX", 0.5f);
        DpadSensitivityY = PlayerPrefs.GetFloat("ZALRITRA_RS_DpadSensitivityY", 0.5f);
        ThumbsticksSensitivityX = PlayerPrefs.GetFloat("ZALRITRA_RS_ThumbsticksSensitivityX", 0.5f);
        ThumbsticksSensitivityY = PlayerPrefs.GetFloat("ZALRITRA_RS_ThumbsticksSensitivityY", 0.5f);
        
        // The invert flags default to off and, like the toggles, count as on only when stored as
        // 1.
        TouchInvertX = PlayerPrefs.GetInt("ZALRITRA_RS_TouchInvertX", 0) == 1;
        TouchInvertY = PlayerPrefs.GetInt("ZALRITRA_RS_TouchInvertY", 0) == 1;
        TiltInvertX = PlayerPrefs.GetInt("ZALRITRA_RS_TiltInvertX", 0) == 1;
        TiltInvertY = PlayerPrefs.GetInt("ZALRITRA_RS_TiltInvertY", 0) == 1;
        DpadInvertX = PlayerPrefs.GetInt("ZALRITRA_RS_DpadInvertX", 0) == 1;
        DpadInvertY = PlayerPrefs.GetInt("ZALRITRA_RS_DpadInvertY", 0) == 1;
        ThumbsticksInvertX = PlayerPrefs.GetInt("ZALRITRA_RS_ThumbsticksInvertX", 0) == 1;
        ThumbsticksInvertY = PlayerPrefs.GetInt("ZALRITRA_RS_ThumbsticksInvertY", 0) == 1;
    }
    
    public void SetDefaultGameSettings()
    {
        // A fresh StatisticsManager puts every counter back to zero; the old one is dropped.
        StatisticsManager = new StatisticsManager();
        
        // The first game calls this before the level has woken up; its weapons then start fresh anyway
        if (GamePlay != null)
        {
            foreach (GenericWeapon weapon in GamePlay.m_availableWeapons)
            {
                // Refills each weapon's clip and reserve and zeroes its shot counts and active
                // time.
                weapon.ResetWeapon();
            }
        }
    }
}
