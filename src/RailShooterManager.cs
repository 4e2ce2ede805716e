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
    
    public bool IsInTutorialMode { get; set; }
    
    // Read from the menu scene before any level exists
    private XperiaInput m_xperiaInput = new XperiaInput();
    public XperiaInput XperiaInput
    {
        get { return m_xperiaInput; }
    }
    
    private StatisticsManager m_statisticsManager = new StatisticsManager();
    public StatisticsManager StatisticsManager
    {
        get { return m_statisticsManager; }
    }
    
    // Options
    private bool m_soundEffectsOn = true;
    public bool SoundEffectsOn
    {
        get { return m_soundEffectsOn; }
    }
    
    private bool m_voicesOn = true;
    public bool VoicesOn
    {
        get { return m_voicesOn; }
    }
    
    private bool m_musicOn = true;
    public bool MusicOn
    {
        get { return m_musicOn; }
    }
    
    private bool m_vibrateOn = true;
    public bool VibrateOn
    {
        get { return m_vibrateOn; }
    }
    
    private bool m_subtitlesOn = true;
    public bool SubtitlesOn
    {
        get { return m_subtitlesOn; }
    }
    
    private Controls m_controlsType = Controls.Touch;
    public Controls ControlsType
    {
        get { return m_controlsType; }
    }
    
    private float m_touchSensitivityX = 0.25f;
    public float TouchSensitivityX
    {
        get { return m_touchSensitivityX; }
    }
    
    private float m_touchSensitivityY = 0.25f;
    public float TouchSensitivityY
    {
        get { return m_touchSensitivityY; }
    }
    
    private float m_tiltSensitivityX = 0.5f;
    public float TiltSensitivityX
    {
        get { return m_tiltSensitivityX; }
    }
    
    private float m_tiltSensitivityY = 0.5f;
    public float TiltSensitivityY
    {
        get { return m_tiltSensitivityY; }
    }
    
    private float m_dpadSensitivityX = 0.5f;
    public float DpadSensitivityX
    {
        get { return m_dpadSensitivityX; }
    }
    
    private float m_dpadSensitivityY = 0.5f;
    public float DpadSensitivityY
    {
        get { return m_dpadSensitivityY; }
    }
    
    private float m_thumbsticksSensitivityX = 0.5f;
    public float ThumbsticksSensitivityX
    {
        get { return m_thumbsticksSensitivityX; }
    }
    
    private float m_thumbsticksSensitivityY = 0.5f;
    public float ThumbsticksSensitivityY
    {
        get { return m_thumbsticksSensitivityY; }
    }
    
    private bool m_touchInvertX = false;
    public bool TouchInvertX
    {
        get { return m_touchInvertX; }
    }
    
    private bool m_touchInvertY = false;
    public bool TouchInvertY
    {
        get { return m_touchInvertY; }
    }
    
    private bool m_tiltInvertX = false;
    public bool TiltInvertX
    {
        get { return m_tiltInvertX; }
    }
    
    private bool m_tiltInvertY = false;
    public bool TiltInvertY
    {
        get { return m_tiltInvertY; }
    }
    
    private bool m_dpadInvertX = false;
    public bool DpadInvertX
    {
        get { return m_dpadInvertX; }
    }
    
    private bool m_dpadInvertY = false;
    public bool DpadInvertY
    {
        get { return m_dpadInvertY; }
    }
    
    private bool m_thumbsticksInvertX = false;
    public bool ThumbsticksInvertX
    {
        get { return m_thumbsticksInvertX; }
    }
    
    private bool m_thumbsticksInvertY = false;
    public bool ThumbsticksInvertY
    {
        get { return m_thumbsticksInvertY; }
    }
    
    public void UpdateOptionsStates()
    {
        m_soundEffectsOn = PlayerPrefs.GetInt("ZALRITRA_RS_SoundEffects", 1) == 1;
        m_voicesOn = PlayerPrefs.GetInt("ZALRITRA_RS_Voices", 1) == 1;
        m_musicOn = PlayerPrefs.GetInt("ZALRITRA_RS_Music", 1) == 1;
        m_vibrateOn = PlayerPrefs.GetInt("ZALRITRA_RS_Vibrate", 1) == 1;
        m_subtitlesOn = PlayerPrefs.GetInt("ZALRITRA_RS_Subtitles", 1) == 1;
        
        m_controlsType = (Controls)PlayerPrefs.GetInt("ZALRITRA_RS_Controls", (int)Controls.Touch);
        
        // The touch sliders show TouchSensitivity * 2
        m_touchSensitivityX = PlayerPrefs.GetFloat("ZALRITRA_RS_TouchSensitivityX", 0.5f) * 0.5f;
        m_touchSensitivityY = PlayerPrefs.GetFloat("ZALRITRA_RS_TouchSensitivityY", 0.5f) * 0.5f;
        m_tiltSensitivityX = PlayerPrefs.GetFloat("ZALRITRA_RS_TiltSensitivityX", 0.5f);
        m_tiltSensitivityY = PlayerPrefs.GetFloat("ZALRITRA_RS_TiltSensitivityY", 0.5f);
        m_dpadSensitivityX = PlayerPrefs.GetFloat("ZALRITRA_RS_DpadSensitivityX", 0.5f);
        m_dpadSensitivityY = PlayerPrefs.GetFloat("ZALRITRA_RS_DpadSensitivityY", 0.5f);
        m_thumbsticksSensitivityX = PlayerPrefs.GetFloat("ZALRITRA_RS_ThumbsticksSensitivityX", 0.5f);
        m_thumbsticksSensitivityY = PlayerPrefs.GetFloat("ZALRITRA_RS_ThumbsticksSensitivityY", 0.5f);
        
        m_touchInvertX = PlayerPrefs.GetInt("ZALRITRA_RS_TouchInvertX", 0) == 1;
        m_touchInvertY = PlayerPrefs.GetInt("ZALRITRA_RS_TouchInvertY", 0) == 1;
        m_tiltInvertX = PlayerPrefs.GetInt("ZALRITRA_RS_TiltInvertX", 0) == 1;
        m_tiltInvertY = PlayerPrefs.GetInt("ZALRITRA_RS_TiltInvertY", 0) == 1;
        m_dpadInvertX = PlayerPrefs.GetInt("ZALRITRA_RS_DpadInvertX", 0) == 1;
        m_dpadInvertY = PlayerPrefs.GetInt("ZALRITRA_RS_DpadInvertY", 0) == 1;
        m_thumbsticksInvertX = PlayerPrefs.GetInt("ZALRITRA_RS_ThumbsticksInvertX", 0) == 1;
        m_thumbsticksInvertY = PlayerPrefs.GetInt("ZALRITRA_RS_ThumbsticksInvertY", 0) == 1;
    }
    
    public void SetDefaultGameSettings()
    {
        m_statisticsManager.Reset();
        
        // The first game calls this before the level has woken up; its weapons then start fresh anyway
        if (GamePlay != null)
        {
            foreach (GenericWeapon weapon in GamePlay.m_availableWeapons)
            {
                weapon.ResetWeapon();
            }
        }
    }
}
