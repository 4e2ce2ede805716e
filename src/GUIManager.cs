using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;

public partial class GUIManager : MonoBehaviour
{
    public GameObject m_blackFade;
    
    public UIPanelManager m_gameMenuPanelManager = null;
    
    // Panels
    public UIPanelBase m_mainMenuPanel = null; // titulinen valikko
    public UIPanelBase m_questionPanel = null; // tutorial kysyminen
    public UIPanelBase m_chaptersPanel = null; // osien valinta
    public UIPanelBase m_inGamePanel = null; // peli nappulat
    public UIPanelBase m_creditsPanel = null; // pelin esittely
    public UIPanelBase m_pauseMenuPanel = null; // pause valikko
    public UIPanelBase m_failedMenuPanel = null; // kuoli valikko
    public UIPanelBase m_optionsMenuPanel = null; // asetus valikko
    public UIPanelBase m_quitConfirmPanel = null; // "oletko varma?" sulkiessa
    public UIPanelBase m_loadingPanel = null; // "ladataan ..." sivu
    
    private UIPanelBase m_currentPanel = null; // tällä hetkellä aktivoitu sivu
    
    // Menu items
    public GameObject[] m_mainMenuItems = null;
    public GameObject[] m_questionMenuItems = null;
    public GameObject[] m_chaptersMenuItems = null;
    public GameObject[] m_pauseMenuItems = null;
    public GameObject[] m_failedMenuItems = null;
    public GameObject[] m_creditsMenuItems = null;
    public GameObject[] m_audioOptionsMenuItems = null;
    public GameObject[] m_controlsOptionMenuItems = null;
    public GameObject[] m_quitConfirmMenuItems = null;
    private GameObject m_currentHighlightedItem = null; // tällä hetkellä maalattu GameObject
    private int m_currentHighlightedItemIndex = 0; // maalatun GameObjectin listan indeksi aktiivisessa sivussa
    
    private POINTER_INFO m_tapEvent = new POINTER_INFO();
    
    // Main menu items
    public UIButton m_playButton = null;
    public UIButton m_resumeFromSavedGameButton = null;
    public UIButton m_chaptersButton = null;
    public UIButton m_mainMenuOptionsButton = null;
    public UIButton m_creditsButton = null;
    public UIButton m_quitButton = null;
    
    // Main menu list
    public UIScrollList m_mainMenuSwipeList = null;
    public UIButton m_mainMenuSwipeLeftButton = null;
    public UIButton m_mainMenuSwipeRightButton = null;
    
    // Heist background
    public GameObject m_heistBackground = null;
    public GameObject m_heistBackgroundPrefab = null;
    public float m_heistBackgroundOffsetX = 0.0f;
    
    private bool m_resumeSavedGameAllowed = false;
    
    // Question panel
    public SpriteText m_question = null;
    public UIButton m_startNewGameButton = null;
    public UIButton m_startTutorialButton = null;
    public UIButton m_questionBackButton = null;
    
    // Chapter panel
    public SpriteText m_chaptersTitle = null;
    public UIButton m_firstShootoutChapterButton = null;
    public UIButton m_tellerChapterButton = null;
    public UIButton m_managerChapterButton = null;
    public UIButton m_boardRoomChapterButton = null;
    public UIButton m_elevatorChapterButton = null;
    public UIButton m_irishChapterButton = null;
    public UIButton m_bankSurroundedChapterButton = null;
    public UIButton m_chaptersBackButton = null;
    
    // Quit confirm dialog
    public SpriteText m_quitConfirmLabel = null;
    public UIButton m_quitConfirmButton = null;
    public UIButton m_quitCancelButton = null;
    
    // Frames borders used for consistency in every panel
    public GameObject m_frameParent = null;
    
    public GameObject m_topLeftFrameCorner = null;
    public GameObject m_topRightFrameCorner = null;
    
    public GameObject m_bottomLeftFrameCorner = null;
    public GameObject m_bottomRightFrameCorner = null;
    
    public GameObject m_leftFrameBorder = null;
    public GameObject m_rightFrameBorder = null;
    
    public UIButton m_topFrameBorder = null;
    public UIButton m_bottomFrameBorder = null;
    
    public GameObject m_topLeftBorderEnd = null;
    public GameObject m_topRightBorderEnd = null;
    
    public GameObject m_bottomLeftBorderEnd = null;
    public GameObject m_bottomRightBorderEnd = null;
    
    private float m_frameTopRegularModeY = 0.0f;
    private float m_frameTopMainMenuModeY = -10.3f;

    // In-game GUI objects
    public UIButton m_fireReloadButton = null;
    public UIButton m_gunBlast = null;
    public UIButton m_reloadButton = null;
    
    public GameObject m_duckButtonsParent = null;
    public UIButton m_duckCrouchingButton = null;
    public UIButton m_duckStandingLeftButton = null;
    public UIButton m_duckStandingRightButton = null;
    
    public UIButton m_pauseButton = null;
    
    public UIButton m_shakeIndicator = null;
    
    public SpriteText m_subtitles = null;
    public SpriteText m_instructions = null;
    
    // Weapon state bar stuff
    public UIButton m_tommyGunBulletBR = null;
    public UIButton m_tommyGunBulletTL = null;
    public UIButton m_pistolBulletFirst = null;
    public UIButton m_pistolBulletLast = null;
    public UIButton m_rifleBulletFirst = null;
    public UIButton m_rifleBulletLast = null;
    public UIButton m_shotgunBulletFirst = null;
    public UIButton m_shotgunBulletLast = null;
    private List<UIButton> m_tommyGunBullets = new List<UIButton>(0);
    private List<UIButton> m_pistolBullets = new List<UIButton>(0);
    private List<UIButton> m_rifleBullets = new List<UIButton>(0);
    private List<UIButton> m_shotgunBullets = new List<UIButton>(0);
    
    public UIButton m_tommyGun = null;
    public UIButton m_pistol = null;
    public UIButton m_rifle = null;
    public UIButton m_shotgun = null;
    public UIButton m_weaponsBoard = null;
    
    public GameObject m_tommyGunMagazinesParent = null;
    public GameObject m_pistolMagazinesParent = null;
    public GameObject m_rifleMagazinesParent = null;
    public GameObject m_shotgunMagazinesParent = null;
    
    public UIButton m_plusSign = null;
    private List<UIButton> m_tommyGunMagazines = new List<UIButton>(0);
    private List<UIButton> m_pistolMagazines = new List<UIButton>(0);
    private List<UIButton> m_rifleMagazines = new List<UIButton>(0);
    private List<UIButton> m_shotgunMagazines = new List<UIButton>(0);
    
    public UIButton m_grenadeIndicator = null;
    
    // Cross hair and damage indication stuff
    public UIButton m_crosshair = null;
    public GUITexture m_redTint = null;
    public MeshRenderer m_redTintRenderer = null;
    private Color m_damageBaseColour = Color.white;
    private Color m_tintColor = Color.gray;
    public UIButton[] m_splatters = null;
    int m_splatterIndex = 0;
    
    private GenericWeapon.WeaponType m_currentWeaponType = GenericWeapon.WeaponType.None;
    private UIButton m_currentWeapon = null;
    private List<UIButton> m_currentBullets = null;
    private List<UIButton> m_currentMagazines = null;
    private int m_currentAmmoCount = 0;
    private int m_currentMagazineCount = 0;
    
    private bool m_fireButtonEnabled = false;
    private bool m_isFiring = false;
    public bool IsPlayerFiring
    {
        get { return m_isFiring; }
    }

    private UIButton m_duckButton = null;
    private bool m_duckButtonEnabled = false;
    private bool m_playerWasDucking = false;
    
    static Color m_activeColor = new Color(1.0f, 1.0f, 1.0f, 0.75f);
    static Color m_normalColor = new Color(1.0f, 1.0f, 1.0f, 0.5f);
    static Color m_disabledColor = new Color(1.0f, 1.0f, 1.0f, 0.2f);
    
    // Pause menu items
    public SpriteText m_accelerometersCalibratedMessage = null;
    public UIButton m_resumeGameButton = null;
    public UIButton m_restartButton = null;
    public UIButton m_optionsButton = null;
    public UIButton m_pauseExitButton = null;
    
    private float m_timeScaleBackup = 1.0f;
    private bool m_pausedWithTilt = false;
    private bool m_isInPauseMode = true;
    public bool IsInPauseMode
    {
        get { return m_isInPauseMode; }
    }

    // Options menu elements
    public UIScrollList m_optionsList = null;
    public UIButton m_optionsLeftButton = null;
    public UIButton m_optionsRightButton = null;
    public UIButton m_audioButton = null;
    public UIButton m_controlsButton = null;
    
    public GameObject m_audioOptionsParent = null;
    public GameObject m_controlsOptionsParent = null;
    
    private bool m_audioSubPanelSelected = true;

    public UIButton m_optionsBackButton = null;
    
    // Audio options
    public SpriteText m_soundEffectsLabel = null;
    public UIStateToggleBtn m_soundEffectsSwitch = null;
    
    public SpriteText m_musicLabel = null;
    public UIStateToggleBtn m_musicSwitch = null;
    
    public SpriteText m_voicesLabel = null;
    public UIStateToggleBtn m_voicesSwitch = null;
    
    public SpriteText m_subtitlesLabel = null;
    public UIStateToggleBtn m_subtitlesSwitch = null;
    
    public SpriteText m_languagesLabel = null;
    public UIScrollList m_languagesList = null;
    public UIListItem m_firstLanguageItem = null;
    public UIButton m_previousLanguageButton = null;
    public UIButton m_nextLanguageButton = null;
    
    // Controls options
    public SpriteText m_controlsLabel = null;
    public UIScrollList m_controlsList = null;
    public UIButton m_previousControlsButton = null;
    public UIButton m_nextControlsButton = null;
    public UIListItem m_touchControlsListItem = null;
    public UIListItem m_tiltControlsListItem = null;
    public UIListItem m_dpadControlsListItem = null;
    public UIListItem m_thumbsticksControlsListItem = null;
    
    public SpriteText m_vibrateLabel = null;
    public UIStateToggleBtn m_vibrateSwitch = null;
    
    public SpriteText m_horizontalSensitivityLabel = null;
    public UISlider m_horizontalSensitivitySlider = null;
    
    public SpriteText m_verticalSensitivityLabel = null;
    public UISlider m_verticalSensitivitySlider = null;
    
    public SpriteText m_horizontalInvertAxesLabel = null;
    public UIStateToggleBtn m_horizontalInvertSwitch = null;
    
    public SpriteText m_verticalInvertAxesLabel = null;
    public UIStateToggleBtn m_verticalInvertSwitch = null;

    // Points, time etc.. after failing to advances
    public UIPanel m_failedPanel = null;
    public UIButton m_failedRestartButton = null;
    public UIButton m_lastCheckpointButton = null;
    public UIButton m_failedExitButton = null;
    public SpriteText m_failedMessage = null;
    
    public GameObject m_tommyStatsPrefab = null;
    public GameObject m_pistolStatsPrefab = null;
    public GameObject m_rifleStatsPrefab = null;
    public GameObject m_shotgunStatsPrefab = null;
    GameObject m_tommyStatsInstance = null;
    GameObject m_pistolStatsInstance = null;
    GameObject m_rifleStatsInstance = null;
    GameObject m_shotgunStatsInstance = null;
    
    public SpriteText m_headShotsStats = null;
    public UIListItem m_torsoShotsStats = null;
    public SpriteText m_legsShotsStats = null;
    public UIListItem m_damageStats = null;
    public UIListItem m_ammoStats = null;
    
    public UIButton m_failedNextButton = null;

    // Credits
    public UIScrollList m_creditsRollList = null;
    public UIButton m_creditsBackButton = null;
    public UIButton m_creditsNextButton = null;
    public UIListItem m_creditsArtLabel = null;
    public UIListItem m_creditsDesignLabel = null;
    public UIListItem m_creditsProgrammingLabel = null;
    public UIListItem m_creditsSoundsLabel = null;
    public UIListItem m_creditsVoicesLabel = null;
    public UIListItem m_creditsLocalisationLabel = null;
    public UIListItem m_creditsQALabel = null;
    public UIListItem m_creditsTrailerLabel = null;
    public UIListItem m_creditsSpecialThanksLabel = null;
    
    // This so dirty..
    private bool m_endCreditsMode = false;
    
    private int m_phaseIndexHack = 0;
    private bool m_gameStuffLoaded = false;

    // Loading bar
    public UIProgressBar m_loadingBar = null;
    public SpriteText m_loadingLabel = null;
    public SpriteText m_tipLabel = null;
    public SpriteText m_topTip = null;
    public SpriteText m_bottomTip = null;
    
    public UIButton m_leftHeadphones = null;
    public UIButton m_rightHeadphones = null;
    
    public AudioClip[] m_switchSounds = null;
    public AudioClip[] m_forwardSounds = null;
    public AudioClip[] m_backSounds = null;
    public AudioClip[] m_swipeSounds = null;
    private AudioSource m_audioSource = null;
    
    // Aspect ratio translations used
    private float m_ratioDependentPositiveTranslateX = 0.0f;
    public float RatioDependentPositiveTranslateX
    {
        get { return m_ratioDependentPositiveTranslateX; }
    }
    
    // Cut scene variables
    public GUITexture m_cutsceneTopStripe = null;
    public GUITexture m_cutsceneBottomStripe = null;
    private bool m_isInCutSceneMode = false;
    public bool IsInCutSceneMode
    {
        get
        {
            return m_isInCutSceneMode;
        }
        set
        {
            m_isInCutSceneMode = value;
            
            iTween.MoveTo(
                m_cutsceneTopStripe.gameObject,
                iTween.Hash("y", m_isInCutSceneMode ? 1.39f : 1.5f, "time", 0.5f, "easetype", iTween.EaseType.easeOutQuad, "ignoretimescale", true));
            
            iTween.MoveTo(
                m_cutsceneBottomStripe.gameObject,
                iTween.Hash("y", m_isInCutSceneMode ? -0.39f : -0.5f, "time", 0.5f, "easetype", iTween.EaseType.easeOutQuad, "ignoretimescale", true));
            
            m_fireReloadButton.gameObject.SetActiveRecursively(!m_isInCutSceneMode);
            m_duckButtonsParent.gameObject.SetActiveRecursively(!m_isInCutSceneMode);
            m_weaponsBoard.gameObject.SetActiveRecursively(!m_isInCutSceneMode);
        }
    }
    
    // Position of some in-game GUI buttons are backed up
    // because their positions are translated when the GUI is hidden from
    // the display
    private float m_duckX = 0.0f;
    private float m_fireX = 0.0f;
    private float m_reloadX = 0.0f;
    private float m_buttonOffset = 11.0f;
    
    // XperiaPlay stuff
    public GameObject m_playstationPad = null;
    public Material m_playstationActiveMaterial = null;
    public GameObject m_playStationLeftShoulder = null;
    public GameObject m_playStationRightShoulder = null;
    public GameObject m_playStationLeftArrow = null;
    public GameObject m_playStationRightArrow = null;
    public GameObject m_playStationUpArrow = null;
    public GameObject m_playStationDownArrow = null;
    public GameObject m_playStationCross = null;
    public GameObject m_playStationSquare = null;
    public GameObject m_playStationCircle = null;
    private float m_playStationPadX = 0.0f;
    private float m_playStationPadY = 0.0f;
    private float m_playstationPadAlpha = 0;
    private Color m_playstationPadColor;
    private float m_lastTime = 0;
    
    private float m_mainMenuFirstItemWidth = 20.0f;
    private float m_mainMenuListItemWidth = 15.0f;
    private float m_mainMenuListWholeLength = 85.0f;
    private float m_mainMenuSwipeMaxCursorX = 57.0f;

	void Awake ()
	{
        RailShooterManager.Singleton.GuiManager = this;
        
        RailShooterManager.Singleton.GuiCamera = GameObject.FindWithTag("GuiCamera").GetComponent<Camera>();
        RailShooterManager.Singleton.DuckButton = m_duckButton;
        
        RailShooterManager.Singleton.SubtitlesDisplay = m_subtitles.GetComponent<MessageDisplayer>();
        RailShooterManager.Singleton.InstructionsDisplay = m_instructions.GetComponent<MessageDisplayer>();

        m_tapEvent.evt = POINTER_INFO.INPUT_EVENT.TAP;
        
        m_tintColor = m_redTintRenderer.material.color;
        m_blackFade.guiTexture.color = new Color(0.5f, 0.5f, 0.5f, 0.5f);
        
        if (Debug.isDebugBuild)
        {
            Debug.Log("SystemInfo.operatingSystem: " + SystemInfo.operatingSystem);
            Debug.Log("SystemInfo.processorType: " + SystemInfo.processorType);
            Debug.Log("SystemInfo.processorCount: " + SystemInfo.processorCount);
            Debug.Log("SystemInfo.systemMemorySize: " + SystemInfo.systemMemorySize);
            
            Debug.Log("SystemInfo.graphicsMemorySize: " + SystemInfo.graphicsMemorySize);
            Debug.Log("SystemInfo.graphicsDeviceID: " + SystemInfo.graphicsDeviceID);
            Debug.Log("SystemInfo.graphicsDeviceName: " + SystemInfo.graphicsDeviceName);
            Debug.Log("SystemInfo.graphicsDeviceVendor: " + SystemInfo.graphicsDeviceVendor);
            Debug.Log("SystemInfo.graphicsDeviceVendorID: " + SystemInfo.graphicsDeviceVendorID);
            Debug.Log("SystemInfo.graphicsDeviceVersion: " + SystemInfo.graphicsDeviceVersion);
            Debug.Log("SystemInfo.graphicsShaderLevel: " + SystemInfo.graphicsShaderLevel);
            Debug.Log("SystemInfo.graphicsPixelFillrate: " + SystemInfo.graphicsPixelFillrate);
            Debug.Log("SystemInfo.supportsShadows: " + SystemInfo.supportsShadows);
            Debug.Log("SystemInfo.supportsRenderTextures: " + SystemInfo.supportsRenderTextures);
            Debug.Log("SystemInfo.supportsImageEffects: " + SystemInfo.supportsImageEffects);
            
            Debug.Log("SystemInfo.deviceUniqueIdentifier: " + SystemInfo.deviceUniqueIdentifier);
            Debug.Log("SystemInfo.deviceName: " + SystemInfo.deviceName);
            Debug.Log("SystemInfo.deviceModel: " + SystemInfo.deviceModel);
        }
    
        // Process aspect ratio settings
        // Positioning is done using Unity's orthographic pixel to unit coordinates
        float currentAspect = (float)Screen.width / Screen.height;
        
        if (currentAspect < 1.5f) // 6:4
        {
            m_heistBackgroundOffsetX = 1.5f;
            Vector3 pos = m_heistBackground.transform.localPosition;
            pos.x = m_heistBackgroundOffsetX;
            m_heistBackground.transform.localPosition = pos;
        }
        
        m_ratioDependentPositiveTranslateX = 17.5f * (currentAspect - 1.5f);
        
        // Top & bottom frame borders
        m_topFrameBorder.width += m_ratioDependentPositiveTranslateX * 2.0f;
        m_bottomFrameBorder.width += m_ratioDependentPositiveTranslateX * 2.0f;
        
        // Right GUI frame buttons
        m_topRightFrameCorner.transform.Translate(m_ratioDependentPositiveTranslateX, 0.0f, 0.0f, Space.World);
        m_bottomRightFrameCorner.transform.Translate(m_ratioDependentPositiveTranslateX, 0.0f, 0.0f, Space.World);
        m_topRightBorderEnd.transform.Translate(m_ratioDependentPositiveTranslateX, 0.0f, 0.0f, Space.World);
        m_bottomRightBorderEnd.transform.Translate(m_ratioDependentPositiveTranslateX, 0.0f, 0.0f, Space.World);
        m_rightFrameBorder.transform.Translate(m_ratioDependentPositiveTranslateX, 0.0f, 0.0f, Space.World);
        
        m_weaponsBoard.gameObject.transform.Translate(m_ratioDependentPositiveTranslateX, 0.0f, 0.0f, Space.World);
        m_fireReloadButton.gameObject.transform.Translate(m_ratioDependentPositiveTranslateX, 0.0f, 0.0f, Space.World);
        
        m_subtitles.maxWidth += m_ratioDependentPositiveTranslateX * 2.0f;
        
        // Left GUI frame buttons
        m_topLeftFrameCorner.transform.Translate(-m_ratioDependentPositiveTranslateX, 0.0f, 0.0f, Space.World);
        m_topLeftBorderEnd.transform.Translate(-m_ratioDependentPositiveTranslateX, 0.0f, 0.0f, Space.World);
        
        m_bottomLeftFrameCorner.transform.Translate(-m_ratioDependentPositiveTranslateX, 0.0f, 0.0f, Space.World);
        m_bottomLeftBorderEnd.transform.Translate(-m_ratioDependentPositiveTranslateX, 0.0f, 0.0f, Space.World);
        
        m_leftFrameBorder.transform.Translate(-m_ratioDependentPositiveTranslateX, 0.0f, 0.0f, Space.World);
        
        m_duckButtonsParent.gameObject.transform.Translate(-m_ratioDependentPositiveTranslateX, 0.0f, 0.0f, Space.World);
        
        m_pauseButton.gameObject.transform.Translate(-m_ratioDependentPositiveTranslateX, 0.0f, 0.0f, Space.World);
        
        // GUI objects are now correctly positioned for in-game controls.
        
        // Store the modified positions in variables for later use
        m_duckX = m_duckButtonsParent.transform.position.x;
        m_fireX = m_fireReloadButton.transform.position.x;
        
        // Frame borders are modified for main menu display:
        // they must be moved so that they are partially hidden just outside (backwards) of the screen
        m_frameTopRegularModeY = m_topFrameBorder.transform.localPosition.y;
        
        // Headphones on the corners need to be moved aswell as they
        // are not a part of the frame
        if (m_ratioDependentPositiveTranslateX < 0.0f)
        {
            m_leftHeadphones.transform.Translate(-m_ratioDependentPositiveTranslateX, 0.0f, 0.0f, Space.World);
            m_rightHeadphones.transform.Translate(m_ratioDependentPositiveTranslateX, 0.0f, 0.0f, Space.World);
        }
        
        m_topTip.maxWidth += m_ratioDependentPositiveTranslateX * 2.0f;
        m_bottomTip.maxWidth += m_ratioDependentPositiveTranslateX * 2.0f;
        
        m_playStationPadY = m_playstationPad.transform.position.y;
        
        m_playstationPad.transform.position = m_playstationPad.transform.position + Vector3.up * 10.0f;
        
        m_playstationPadColor = m_playstationActiveMaterial.color;
        m_lastTime = Time.realtimeSinceStartup;
        
        // EZ GUI language change delegate
        Localization.OnLanguageChange += OnLanguageChange;
        
        m_currentPanel = m_gameMenuPanelManager.CurrentPanel;

		// EZ GUI delegate assignments MENU
        m_playButton.AddInputDelegate(PlayDelegate);
        m_resumeFromSavedGameButton.AddInputDelegate(ResumeSavedGameDelegate);
        m_chaptersButton.AddInputDelegate(ChaptersButtonDelegate);
        m_mainMenuOptionsButton.AddInputDelegate(OptionsDelegate);
        m_creditsButton.AddInputDelegate(CreditsDelegate);
        m_quitButton.AddInputDelegate(QuitDelegate);
        
        m_playButton.AddInputDelegate(ScaleEffectDelegate);
        m_resumeFromSavedGameButton.AddInputDelegate(ScaleEffectDelegate);
        m_chaptersButton.AddInputDelegate(ScaleEffectDelegate);
        m_mainMenuOptionsButton.AddInputDelegate(ScaleEffectDelegate);
        m_creditsButton.AddInputDelegate(ScaleEffectDelegate);
        m_quitButton.AddInputDelegate(ScaleEffectDelegate);
        
        m_playButton.AddInputDelegate(ForwardButtonDelegate);
        m_resumeFromSavedGameButton.AddInputDelegate(ForwardButtonDelegate);
        m_chaptersButton.AddInputDelegate(ForwardButtonDelegate);
        m_mainMenuOptionsButton.AddInputDelegate(ForwardButtonDelegate);
        m_creditsButton.AddInputDelegate(ForwardButtonDelegate);
        m_quitButton.AddInputDelegate(ForwardButtonDelegate);
        
        if (Application.platform == RuntimePlatform.IPhonePlayer)
        {
            m_quitButton.spriteText.SetColor(new Color(0.35f, 0.35f, 0.35f, 0.75f));
        }
        
        // Set up resume from last checkpoint
        m_resumeSavedGameAllowed = (PlayerPrefs.GetInt("ZALRITRA_RS_LastCompletedPhase", 0) > 0);
        
        if (!m_resumeSavedGameAllowed)
        {
            m_resumeFromSavedGameButton.spriteText.SetColor(new Color(0.35f, 0.35f, 0.35f, 0.75f));
            m_resumeFromSavedGameButton.controlIsEnabled = false;
        }
        
        // MENU - Question
        m_startNewGameButton.AddInputDelegate(NewGameDelegate);
        m_startTutorialButton.AddInputDelegate(TutorialDelegate);
        m_questionBackButton.AddInputDelegate(BackButtonDelegate);
        m_questionBackButton.AddInputDelegate(BackToMainMenuDelegate);
        m_questionBackButton.AddInputDelegate(ScaleEffectDelegate);
        m_startNewGameButton.AddInputDelegate(ScaleEffectDelegate);
        m_startTutorialButton.AddInputDelegate(ScaleEffectDelegate);
        m_startNewGameButton.AddInputDelegate(ForwardButtonDelegate);
        m_startTutorialButton.AddInputDelegate(ForwardButtonDelegate);
        
        // Swipe buttons
        m_mainMenuSwipeLeftButton.AddInputDelegate(MainMenuSwipeLeftDelegate);
        m_mainMenuSwipeRightButton.AddInputDelegate(MainMenuSwipeRightDelegate);
        
        m_mainMenuSwipeLeftButton.AddInputDelegate(ScaleEffectDelegate);
        m_mainMenuSwipeRightButton.AddInputDelegate(ScaleEffectDelegate);
        
        // Quit confirm panel
        m_quitConfirmButton.AddInputDelegate(BackButtonDelegate);
        m_quitCancelButton.AddInputDelegate(BackButtonDelegate);
        
        m_quitConfirmButton.AddInputDelegate(ConfirmQuitDelegate);
        m_quitCancelButton.AddInputDelegate(CancelQuitDelegate);
        
        m_quitConfirmButton.AddInputDelegate(ScaleEffectDelegate);
        m_quitCancelButton.AddInputDelegate(ScaleEffectDelegate);
        
        // MENU - Chapters
        m_firstShootoutChapterButton.AddInputDelegate(ChapterFirstShootoutDelegate);
        m_tellerChapterButton.AddInputDelegate(ChapterTellerDelegate);
        m_managerChapterButton.AddInputDelegate(ChapterManagerDelegate);
        m_boardRoomChapterButton.AddInputDelegate(ChapterBoardRoomDelegate);
        m_elevatorChapterButton.AddInputDelegate(ChapterElevatorDelegate);
        m_irishChapterButton.AddInputDelegate(ChapterIrishDelegate);
        m_bankSurroundedChapterButton.AddInputDelegate(ChapterBankSurroundedDelegate);
        
        m_firstShootoutChapterButton.AddInputDelegate(ForwardButtonDelegate);
        m_tellerChapterButton.AddInputDelegate(ForwardButtonDelegate);
        m_managerChapterButton.AddInputDelegate(ForwardButtonDelegate);
        m_boardRoomChapterButton.AddInputDelegate(ForwardButtonDelegate);
        m_elevatorChapterButton.AddInputDelegate(ForwardButtonDelegate);
        m_irishChapterButton.AddInputDelegate(ForwardButtonDelegate);
        m_bankSurroundedChapterButton.AddInputDelegate(ForwardButtonDelegate);
        
        m_firstShootoutChapterButton.AddInputDelegate(ScaleEffectDelegate);
        m_tellerChapterButton.AddInputDelegate(ScaleEffectDelegate);
        m_managerChapterButton.AddInputDelegate(ScaleEffectDelegate);
        m_boardRoomChapterButton.AddInputDelegate(ScaleEffectDelegate);
        m_elevatorChapterButton.AddInputDelegate(ScaleEffectDelegate);
        m_irishChapterButton.AddInputDelegate(ScaleEffectDelegate);
        m_bankSurroundedChapterButton.AddInputDelegate(ScaleEffectDelegate);
        
        m_chaptersBackButton.AddInputDelegate(BackButtonDelegate);
        m_chaptersBackButton.AddInputDelegate(BackToMainMenuDelegate);
        m_chaptersBackButton.AddInputDelegate(ScaleEffectDelegate);

        // GUI controls delegate assignments IN-GAME
        m_reloadButton.Hide(true);
    
        m_duckCrouchingButton.controlIsEnabled = false;
        m_duckStandingLeftButton.controlIsEnabled = false;
        m_duckStandingRightButton.controlIsEnabled = false;
        m_duckCrouchingButton.AddInputDelegate(DuckDelegate);
        m_duckStandingLeftButton.AddInputDelegate(DuckDelegate);
        m_duckStandingRightButton.AddInputDelegate(DuckDelegate);

        m_gunBlast.transform.localScale = Vector3.zero;
        m_fireReloadButton.AddInputDelegate(FireDelegate);
        
        m_pauseButton.AddInputDelegate(PauseDelegate);
        m_pauseButton.AddInputDelegate(ForwardButtonDelegate);

        m_shakeIndicator.SetControlState(UIButton.CONTROL_STATE.DISABLED);

        m_weaponsBoard.AddInputDelegate(SwapDelegate);
        
        m_tommyGun.controlIsEnabled = false;
        m_tommyGun.SetColor(m_normalColor);
        m_pistol.Hide(true);
        m_rifle.Hide(true);
        m_shotgun.Hide(true);
        
        m_tommyGunBulletBR.Hide(true);
        m_tommyGunBullets.Add(m_tommyGunBulletBR);
        float spacing = (m_tommyGunBulletTL.transform.position.x - m_tommyGunBulletBR.transform.position.x) / 24.0f;
        for (int i = 1; i < 49; ++i)
        {
            UIButton newBullet = (UIButton)GameObject.Instantiate(
                m_tommyGunBulletBR,
                new Vector3(
                    m_tommyGunBulletBR.transform.position.x + spacing * (i % 25),
                    i > 24 ? m_tommyGunBulletTL.transform.position.y : m_tommyGunBulletBR.transform.position.y,
                    m_tommyGunBulletBR.transform.position.z),
                m_tommyGunBulletBR.transform.rotation);
            newBullet.transform.parent = m_tommyGunBulletTL.transform.parent;
            newBullet.Hide(true);
            m_tommyGunBullets.Add(newBullet);
        }
        m_tommyGunBulletTL.Hide(true);
        m_tommyGunBullets.Add(m_tommyGunBulletTL);
        
        m_pistolBulletFirst.Hide(true);
        m_pistolBullets.Add(m_pistolBulletFirst);
        spacing = (m_pistolBulletLast.transform.position.x - m_pistolBulletFirst.transform.position.x) / 11.0f;
        for (int i = 1; i < 11; ++i)
        {
            UIButton newBullet = (UIButton)GameObject.Instantiate(
                m_pistolBulletFirst,
                m_pistolBulletFirst.transform.position + Vector3.right * spacing * i,
                m_pistolBulletLast.transform.rotation);
            newBullet.transform.parent = m_pistolBulletLast.transform.parent;
            newBullet.Hide(true);
            m_pistolBullets.Add(newBullet);
        }
        m_pistolBulletLast.Hide(true);
        m_pistolBullets.Add(m_pistolBulletLast);

        m_rifleBulletFirst.Hide(true);
        m_rifleBullets.Add(m_rifleBulletFirst);
        spacing = (m_rifleBulletLast.transform.position.x - m_rifleBulletFirst.transform.position.x) / 4.0f;
        for (int i = 1; i < 4; ++i)
        {
            UIButton newBullet = (UIButton)GameObject.Instantiate(
                m_rifleBulletFirst,
                m_rifleBulletFirst.transform.position + Vector3.right * spacing * i,
                m_rifleBulletLast.transform.rotation);
            newBullet.transform.parent = m_rifleBulletLast.transform.parent;
            newBullet.Hide(true);
            m_rifleBullets.Add(newBullet);
        }
        m_rifleBulletLast.Hide(true);
        m_rifleBullets.Add(m_rifleBulletLast);
        
        m_shotgunBulletFirst.Hide(true);
        m_shotgunBullets.Add(m_shotgunBulletFirst);
        m_shotgunBulletLast.Hide(true);
        m_shotgunBullets.Add(m_shotgunBulletLast);
        
        foreach(Transform t in m_tommyGunMagazinesParent.transform)
        {
            UIButton magazine = t.GetComponent<UIButton>();
            magazine.Hide(true);
            m_tommyGunMagazines.Add(magazine);
        }
        
        foreach(Transform t in m_pistolMagazinesParent.transform)
        {
            UIButton magazine = t.GetComponent<UIButton>();
            magazine.Hide(true);
            m_pistolMagazines.Add(magazine);
        }
        
        foreach(Transform t in m_rifleMagazinesParent.transform)
        {
            UIButton magazine = t.GetComponent<UIButton>();
            magazine.Hide(true);
            m_rifleMagazines.Add(magazine);
        }
        
        foreach(Transform t in m_shotgunMagazinesParent.transform)
        {
            UIButton magazine = t.GetComponent<UIButton>();
            magazine.Hide(true);
            m_shotgunMagazines.Add(magazine);
        }
        
        m_plusSign.Hide(true);

        // MENU - Options
        m_optionsButton.AddInputDelegate(OptionsDelegate);
        
        m_resumeGameButton.AddInputDelegate(ResumeGameDelegate);
        m_restartButton.AddInputDelegate(RestartDelegate);
        m_pauseExitButton.AddInputDelegate(ExitDelegate);
        
        m_resumeGameButton.AddInputDelegate(ScaleEffectDelegate);
        m_restartButton.AddInputDelegate(ScaleEffectDelegate);
        m_optionsButton.AddInputDelegate(ScaleEffectDelegate);
        m_pauseExitButton.AddInputDelegate(ScaleEffectDelegate);
        
        m_resumeGameButton.AddInputDelegate(BackButtonDelegate);
        m_restartButton.AddInputDelegate(BackButtonDelegate);
        m_optionsButton.AddInputDelegate(ForwardButtonDelegate);
        m_pauseExitButton.AddInputDelegate(BackButtonDelegate);
        
        // MENU Credits
        m_creditsBackButton.AddInputDelegate(BackButtonDelegate);
        m_creditsBackButton.AddInputDelegate(BackToMainMenuDelegate);
        m_creditsBackButton.AddInputDelegate(ScaleEffectDelegate);
        m_creditsNextButton.AddInputDelegate(CreditNextButtonDelegate);
        m_creditsNextButton.AddInputDelegate(ScaleEffectDelegate);
        m_creditsNextButton.AddInputDelegate(ForwardButtonDelegate);
        
        m_failedRestartButton.AddInputDelegate(RestartDelegate);
        m_lastCheckpointButton.AddInputDelegate(LastCheckPointDelegate);
        m_failedExitButton.AddInputDelegate(ExitDelegate);
        m_failedNextButton.AddInputDelegate(FailedNextButtonDelegate);
        
        m_failedRestartButton.AddInputDelegate(BackButtonDelegate);
        m_lastCheckpointButton.AddInputDelegate(BackButtonDelegate);
        m_failedExitButton.AddInputDelegate(BackButtonDelegate);
        m_failedNextButton.AddInputDelegate(ForwardButtonDelegate);
        
        m_failedRestartButton.AddInputDelegate(ScaleEffectDelegate);
        m_lastCheckpointButton.AddInputDelegate(ScaleEffectDelegate);
        m_failedExitButton.AddInputDelegate(ScaleEffectDelegate);
        m_failedNextButton.AddInputDelegate(ScaleEffectDelegate);
        
        // MENU - Options panel
        
        // Main options left/right buttons
        m_optionsLeftButton.AddInputDelegate(OptionsSwitchDelegate);
        m_optionsRightButton.AddInputDelegate(OptionsSwitchDelegate);
        m_optionsLeftButton.AddInputDelegate(ScaleEffectDelegate);
        m_optionsRightButton.AddInputDelegate(ScaleEffectDelegate);
        
        // Main categories
        m_audioButton.AddInputDelegate(OptionsSwitchDelegate);
        m_controlsButton.AddInputDelegate(OptionsSwitchDelegate);
        
        // Back button in options
        m_optionsBackButton.AddInputDelegate(BackButtonDelegate);
        m_optionsBackButton.AddInputDelegate(OptionsBackDelegate);
        m_optionsBackButton.AddInputDelegate(ScaleEffectDelegate);
        
        // Audio options
        m_soundEffectsSwitch.AddInputDelegate(SoundEffectsDelegate);
        m_voicesSwitch.AddInputDelegate(VoicesDelegate);
        m_musicSwitch.AddInputDelegate(MusicDelegate);
        m_vibrateSwitch.AddInputDelegate(VibrateDelegate);
        m_subtitlesSwitch.AddInputDelegate(SubtitlesDelegate);
        
        // Controls options
        
        // Sensitivity sliders
        m_horizontalSensitivitySlider.AddInputDelegate(HorizontalSensitivityDelegate);
        m_verticalSensitivitySlider.AddInputDelegate(VerticalSensitivityDelegate);

        // Invert axes buttons
        m_horizontalInvertSwitch.AddInputDelegate(HorizontalInvertDelegate);
        m_verticalInvertSwitch.AddInputDelegate(VerticalInvertDelegate);
        
        m_previousLanguageButton.AddInputDelegate(PreviousLanguageDelegate);
        m_nextLanguageButton.AddInputDelegate(NextLanguageDelegate);
        
        m_previousLanguageButton.AddInputDelegate(ScaleEffectDelegate);
        m_nextLanguageButton.AddInputDelegate(ScaleEffectDelegate);
        
        m_languagesList.AddInputDelegate(LanguagesListDelegate);
        
        m_previousControlsButton.AddInputDelegate(PreviousControlsDelegate);
        m_nextControlsButton.AddInputDelegate(NextControlsDelegate);
        
        m_previousControlsButton.AddInputDelegate(ScaleEffectDelegate);
        m_nextControlsButton.AddInputDelegate(ScaleEffectDelegate);
        
        
        // Initialization methods for certain options panel objects
        List<GameObject> availableLanguages = new List<GameObject>();
        
        m_languagesList.AddInputDelegate(LanguagesListDelegate);
        
        foreach (CultureInfo lang in Localization.GetAvailableLanguages(true))
        {
            UIListItem item = Instantiate(m_firstLanguageItem) as UIListItem;
            item.Text = lang.NativeName;
            item.AddInputDelegate(LanguagesListDelegate);
            Debug.Log("Add language " + item.Text);
            availableLanguages.Add(item.gameObject);
        }
        
        Destroy(m_firstLanguageItem.gameObject);
        
        m_languagesList.sceneItems = availableLanguages.ToArray();
        
        RailShooterManager.Singleton.UpdateOptionsStates();
        
        // Switches initial state
        m_soundEffectsSwitch.SetToggleState(RailShooterManager.Singleton.SoundEffectsOn ? 1 : 0);
        m_voicesSwitch.SetToggleState(RailShooterManager.Singleton.VoicesOn ? 1 : 0);
        m_musicSwitch.SetToggleState(RailShooterManager.Singleton.MusicOn ? 1 : 0);
        m_vibrateSwitch.SetToggleState(RailShooterManager.Singleton.VibrateOn ? 1 : 0);
        m_subtitlesSwitch.SetToggleState(RailShooterManager.Singleton.SubtitlesOn ? 1 : 0);
        
        // Force sound software mode or it will play from wherever we are at the moment
        if (audio == null)
        {
            m_audioSource = gameObject.AddComponent<AudioSource>();
            m_audioSource.rolloffMode = AudioRolloffMode.Linear;
        }
	}

	IEnumerator Start ()
	{
        m_gameMenuPanelManager.BringIn(m_loadingPanel);
        
        iTween.ColorTo(m_blackFade, iTween.Hash("a", 0.0f, "time", 1.0f, "ignoretimescale", true));
        
        // Remove mesh and renderer from texts after rasterizing is done
        Destroy(m_playButton.renderer);
        Destroy(m_playButton.GetComponent<MeshFilter>());
        
        Destroy(m_resumeFromSavedGameButton.renderer);
        Destroy(m_resumeFromSavedGameButton.GetComponent<MeshFilter>());
        
        Destroy(m_chaptersButton.renderer);
        Destroy(m_chaptersButton.GetComponent<MeshFilter>());
        
        Destroy(m_mainMenuOptionsButton.renderer);
        Destroy(m_mainMenuOptionsButton.GetComponent<MeshFilter>());
        
        Destroy(m_creditsButton.renderer);
        Destroy(m_creditsButton.GetComponent<MeshFilter>());
        
        Destroy(m_quitButton.renderer);
        Destroy(m_quitButton.GetComponent<MeshFilter>());
        
        Destroy(m_audioButton.renderer);
        Destroy(m_audioButton.GetComponent<MeshFilter>());
        
        Destroy(m_controlsButton.renderer);
        Destroy(m_controlsButton.GetComponent<MeshFilter>());
        
        Destroy(m_startNewGameButton.renderer);
        Destroy(m_startNewGameButton.GetComponent<MeshFilter>());
        
        Destroy(m_startTutorialButton.renderer);
        Destroy(m_startTutorialButton.GetComponent<MeshFilter>());
        
        Destroy(m_questionBackButton.renderer);
        Destroy(m_questionBackButton.GetComponent<MeshFilter>());
        
        Destroy(m_chaptersBackButton.renderer);
        Destroy(m_chaptersBackButton.GetComponent<MeshFilter>());
        
        Destroy(m_quitConfirmButton.renderer);
        Destroy(m_quitConfirmButton.GetComponent<MeshFilter>());
        
        Destroy(m_quitCancelButton.renderer);
        Destroy(m_quitCancelButton.GetComponent<MeshFilter>());
        
        Destroy(m_resumeGameButton.renderer);
        Destroy(m_resumeGameButton.GetComponent<MeshFilter>());

        Destroy(m_restartButton.renderer);
        Destroy(m_restartButton.GetComponent<MeshFilter>());

        Destroy(m_optionsButton.renderer);
        Destroy(m_optionsButton.GetComponent<MeshFilter>());

        Destroy(m_pauseExitButton.renderer);
        Destroy(m_pauseExitButton.GetComponent<MeshFilter>());
        
        Destroy(m_optionsBackButton.renderer);
        Destroy(m_optionsBackButton.GetComponent<MeshFilter>());
        
        Destroy(m_failedRestartButton.renderer);
        Destroy(m_failedRestartButton.GetComponent<MeshFilter>());
        
        Destroy(m_lastCheckpointButton.renderer);
        Destroy(m_lastCheckpointButton.GetComponent<MeshFilter>());
        
        Destroy(m_failedExitButton.renderer);
        Destroy(m_failedExitButton.GetComponent<MeshFilter>());
        
        Destroy(m_creditsBackButton.renderer);
        Destroy(m_creditsBackButton.GetComponent<MeshFilter>());
        
        for (int i = 1; i < m_creditsRollList.Count; ++i)
        {
            Destroy(m_creditsRollList.GetItem(i).gameObject.renderer);
            Destroy(m_creditsRollList.GetItem(i).gameObject.GetComponent<MeshFilter>());
        }
        
        string lang = PlayerPrefs.GetString("ZALRITRA_RS_Language", "en");
        int idx = 0;
        foreach (CultureInfo c in Localization.GetAvailableLanguages(true))
        {
            if (c.Name == lang)
            {
                m_languagesList.SetSelectedItem(idx);
                Localization.SetCurrentLanguage(c.Name);
                break;
            }
            ++idx;
        }
        
        if (m_languagesList.SelectedItem == null)
        {
            idx = 0;
            m_languagesList.SetSelectedItem(0);
            PlayerPrefs.SetString("ZALRITRA_RS_Language", "en");
            Localization.SetCurrentLanguage("en");
        }
        
        OnLanguageChange();
        
        if (m_languagesList.Count > 1)
        {
            m_languagesList.ScrollListTo(idx / (float)(m_languagesList.Count - 1));
        }
        
        m_mainMenuSwipeList.SetSelectedItem(0);
        m_mainMenuFirstItemWidth = (m_mainMenuSwipeList.GetItem(0) as UIListItem).width;
        m_mainMenuListItemWidth = (m_mainMenuSwipeList.GetItem(1) as UIListItem).width;
        m_mainMenuListWholeLength = m_mainMenuFirstItemWidth * 2.0f + m_mainMenuListItemWidth * (m_mainMenuSwipeList.Count - 2.0f);
        m_mainMenuSwipeMaxCursorX = m_mainMenuListWholeLength - m_mainMenuSwipeList.viewableArea.x;
        
        m_optionsList.SetSelectedItem(0);
        
        // remove playstation only configs
        if (!RailShooterManager.Singleton.XperiaInput.IsXperiaPlay)
        {
            m_controlsList.RemoveItem(m_controlsList.Count - 1, true);
            m_controlsList.RemoveItem(m_controlsList.Count - 1, true);
            
            Destroy(m_playstationPad);
            m_playstationActiveMaterial = null;
        }
        
        // remove gyroscope
        m_controlsList.RemoveItem(1, true);

        int type = (int)RailShooterManager.Singleton.ControlsType;
        m_controlsList.SetSelectedItem(type < m_controlsList.Count ? type : 0);
        
        PlayerPrefs.SetInt("ZALRITRA_RS_Controls", m_controlsList.SelectedItem.Index);
        
        RailShooterManager.Singleton.UpdateOptionsStates();
        
        if (m_controlsList.Count > 1)
        {
            m_controlsList.ScrollListTo(m_controlsList.SelectedItem.Index / (float)(m_controlsList.Count - 1));
        }
        
        SetSlidersAndAxesInvertButtonsAccordingToControlsType();
        
        switch (RailShooterManager.Singleton.ControlsType)
        {
        case RailShooterManager.Controls.Touch:
            m_horizontalSensitivitySlider.defaultValue = RailShooterManager.Singleton.TouchSensitivityY * 2.0f;
            m_verticalSensitivitySlider.defaultValue = RailShooterManager.Singleton.TouchSensitivityX * 2.0f;
            break;
        case RailShooterManager.Controls.Tilt:
            m_horizontalSensitivitySlider.defaultValue = RailShooterManager.Singleton.TiltSensitivityY;
            m_verticalSensitivitySlider.defaultValue = RailShooterManager.Singleton.TiltSensitivityX;
            break;
        case RailShooterManager.Controls.DPad:
            m_horizontalSensitivitySlider.defaultValue = RailShooterManager.Singleton.DpadSensitivityY;
            m_verticalSensitivitySlider.defaultValue = RailShooterManager.Singleton.DpadSensitivityX;
            break;
        case RailShooterManager.Controls.Thumbsticks:
            m_horizontalSensitivitySlider.defaultValue = RailShooterManager.Singleton.ThumbsticksSensitivityY;
            m_verticalSensitivitySlider.defaultValue = RailShooterManager.Singleton.ThumbsticksSensitivityX;
            break;            
        }

        // Unload unused assets
        yield return Resources.UnloadUnusedAssets();
        
        // Switch to main menu panel
        m_gameMenuPanelManager.BringIn(m_mainMenuPanel);
        
        if (m_heistBackground != null)
        {
            iTween.ColorTo(
                m_heistBackground, iTween.Hash("color", new Color(0.5f, 0.5f, 0.5f, 1.0f), "time", 0.5f, "ignoretimescale", true));
        }
        
        yield return new WaitForSeconds(1.05f);
        
        Destroy(m_blackFade);
    }
	
	// Update is called once per frame
	void Update ()
	{
        // Update duck button in real-time if the panel is not a tutorial or main menu
        if (!RailShooterManager.Singleton.IsInTutorialMode)
        {
            bool playerIsDucking = RailShooterManager.Singleton.Player != null ? RailShooterManager.Singleton.Player.IsDucking : false;
            
            if (m_playerWasDucking != playerIsDucking)
            {
                SetFireReloadState(!playerIsDucking);
            }
            
            m_playerWasDucking = playerIsDucking;
        }
        else if (RailShooterManager.Singleton.XperiaInput.PhoneSlidOpen)
        {
            if (m_playstationPadColor.a < 0.1f)
            {
                m_playstationPadAlpha = 1.0f;
            }
            else if (m_playstationPadColor.a > 0.9f)
            {
                m_playstationPadAlpha = 0.0f;
            }
    
            float alpha = m_playstationPadColor.a;
            
            alpha = alpha + (m_playstationPadAlpha - alpha) * 2.0f * (Time.realtimeSinceStartup - m_lastTime);
            m_lastTime = Time.realtimeSinceStartup;
            
            m_playstationPadColor.a = alpha;
            
            m_playstationActiveMaterial.color = m_playstationPadColor;
        }
        
        if (m_currentPanel == m_creditsPanel)
        {
            if (!m_creditsRollList.IsDragging)
            {
                m_creditsRollList.ScrollListTo(m_creditsRollList.ScrollPosition + Time.deltaTime * 0.025f);

                if (m_creditsRollList.ScrollPosition >= 1.5f)
                {
                    m_creditsRollList.ScrollListTo(-0.5f);
                }
            }
            
            if (m_endCreditsMode && m_creditsRollList.ScrollPosition > 1.0f)
            {
                m_creditsNextButton.Hide(false);
            }
        }

        UIPanelBase nextPanel = m_gameMenuPanelManager.CurrentPanel;
        
        if (m_currentPanel != nextPanel)
        {
            m_currentPanel = nextPanel;
            
            UnhighlightCurrentItem(0.0f);
            m_currentHighlightedItemIndex = 0;
            
            if (m_currentPanel == m_inGamePanel)
            {
                m_currentHighlightedItem = null;
            }
            else
            {
                if (m_currentPanel == m_mainMenuPanel)
                {
                    SetFrameMode(true);
                    m_mainMenuSwipeList.RepositionItems();
                }
                else
                {
                    SetFrameMode(false);
                    
                    if (m_currentPanel == m_optionsMenuPanel)
                    {
                        if (Debug.isDebugBuild)
                        {
                            m_languagesList.RepositionItems();
                            
                            for (int i = 0; i < m_languagesList.Count; ++i)
                            {
                                Debug.Log(i + ": " + m_languagesList.GetItem(i).Text);
                            }
                        }
                    }
                }
                
                if (m_heistBackground != null)
                {
                    Color tint = m_currentPanel == m_mainMenuPanel ? new Color(0.5f, 0.5f, 0.5f, 1.0f) :
                        (m_currentPanel == m_questionPanel || m_currentPanel == m_loadingPanel ? new Color(0.075f, 0.075f, 0.075f, 1.0f) : new Color(0, 0, 0, 0));
                    
                    iTween.ColorTo(
                        m_heistBackground, iTween.Hash("color", tint, "time", 0.5f, "ignoretimescale", true));
                }
                
                SetCurrentHighlightedItem();
            }
            
            // In XperiaPlayCheesmanship mode, need to re-animate if moving from a xperia only panel to another
            if (m_currentPanel != m_inGamePanel && RailShooterManager.Singleton.XperiaInput.PhoneSlidOpen)
            {
                HighlightCurrentItem(0.25f);
            }
        }
        
        // Loading animation
        if (m_currentPanel == m_loadingPanel)
        {
            string prefix = string.Empty;
            
            for (int i = 0; i < (int)Time.realtimeSinceStartup % 4; ++i)
            {
                prefix += '.';
            }
            
            m_loadingLabel.Text = prefix + Localization.Translate("Loading", string.Empty) + prefix;
        }
        
        bool audioOptionsSelected = m_audioSubPanelSelected ? m_optionsList.ScrollPosition < 0.6f : m_optionsList.ScrollPosition < 0.4f;
        
        if (audioOptionsSelected != m_audioSubPanelSelected)
        {
            m_audioSubPanelSelected = audioOptionsSelected;
            
            m_audioOptionsParent.SetActiveRecursively(m_audioSubPanelSelected);
            m_controlsOptionsParent.SetActiveRecursively(!m_audioSubPanelSelected);
            
            m_currentHighlightedItemIndex = 0;
            SetCurrentHighlightedItem();
            
            if (RailShooterManager.Singleton.XperiaInput.PhoneSlidOpen)
            {
                HighlightCurrentItem(0.25f);
            }
        }
        
        if (Time.frameCount % 6 == 0 && IsPlayerFiring)
        {
            bool validArea = false;
            
            if (RailShooterManager.Singleton.XperiaInput.IsXperiaPlay)
            {
                validArea = Input.GetKey(KeyCode.RightShift);
            }
            
            if (!validArea)
            {
                foreach(Touch t in Input.touches)
                {
                    if (t.position.x > (Screen.width * 0.8f))
                    {
                        if (t.position.y < (Screen.height * 0.3f))
                        {
                            validArea = true;
                            break;
                        }
                    }
                }
            }
            
            if (!validArea)
            {
                POINTER_INFO ptr = new POINTER_INFO();
                ptr.evt = POINTER_INFO.INPUT_EVENT.RELEASE_OFF;
                FireDelegate(ref ptr);
            }
        }
	}
    
    void OnApplicationQuit()
    {
        PlayerPrefs.Save();
    }
    
    void OnApplicationPause()
    {
        if (!Application.isEditor && !m_isInPauseMode && m_currentPanel == m_inGamePanel)
        {
            TapEvent(m_pauseButton);
        }
    }
    
    void OnApplicationFocus(bool focus)
    {
        if (!focus)
        {
            PlayerPrefs.Save();
            
            if (!Application.isEditor && !m_isInPauseMode && m_currentPanel == m_inGamePanel)
            {
                TapEvent(m_pauseButton);
            }
        }
    }

    void OnLanguageChange()
    {
        // Initialize localized texts
        // Main menu
        m_playButton.Text = Localization.Translate("New game", string.Empty);
        m_resumeFromSavedGameButton.Text = Localization.Translate("Resume", string.Empty);
        m_chaptersButton.Text = Localization.Translate("Chapters", string.Empty);
        m_mainMenuOptionsButton.Text = Localization.Translate("Options", string.Empty);
        m_creditsButton.Text = Localization.Translate("Credits", string.Empty);
        m_quitButton.Text = Localization.Translate("Quit", string.Empty);
        
        // Question panel
        m_question.Text = Localization.Translate("Do you want to play the tutorial?", string.Empty);
        m_startTutorialButton.Text = Localization.Translate("Yes.", string.Empty);
        m_startNewGameButton.Text = Localization.Translate("No.", string.Empty);
        m_questionBackButton.Text = Localization.Translate("Back", "In a menu.");
        
        // Chapter panel
        m_chaptersTitle.Text = Localization.Translate("Chapters", string.Empty);
        m_chaptersBackButton.Text = Localization.Translate("Back", string.Empty);
        
        // Quit confirm dialog
        m_quitConfirmLabel.Text = Localization.Translate("Are you sure to want to quit this game?", string.Empty);
        m_quitConfirmButton.Text = Localization.Translate("Yes.", string.Empty);
        m_quitCancelButton.Text = Localization.Translate("No.", string.Empty);
        
        // Credits
        m_creditsBackButton.Text = Localization.Translate("Back", "In a menu.");
        m_creditsArtLabel.Text = Localization.Translate("Art", string.Empty);
        m_creditsDesignLabel.Text = Localization.Translate("Game design", string.Empty);
        m_creditsProgrammingLabel.Text = Localization.Translate("Programming", string.Empty);
        m_creditsSoundsLabel.Text = Localization.Translate("SFX & Music", string.Empty);
        m_creditsVoicesLabel.Text = Localization.Translate("Voice acting", string.Empty);
        m_creditsLocalisationLabel.Text = Localization.Translate("Localisation - French", string.Empty);
        m_creditsQALabel.Text = Localization.Translate("Quality assurance", string.Empty);
        m_creditsTrailerLabel.Text = Localization.Translate("Trailer", string.Empty);
        m_creditsSpecialThanksLabel.Text = Localization.Translate("Special thanks", string.Empty);
        
        m_creditsNextButton.Text = Localization.Translate("Next", "In a menu.");
        
        m_accelerometersCalibratedMessage.Text = Localization.Translate("Accelerometers calibrated.", string.Empty);
        
        // Pause menu
        m_resumeGameButton.Text = Localization.Translate("Resume", "In a menu.");
        m_restartButton.Text = Localization.Translate("Restart", "In a menu.");
        m_optionsButton.Text = Localization.Translate("Options", string.Empty);
        m_pauseExitButton.Text = Localization.Translate("Exit", "from a menu.");

        // Options menu / Audio
        m_audioButton.Text = Localization.Translate("Audio", string.Empty);
        m_controlsButton.Text = Localization.Translate("Controls", string.Empty);

        if (m_touchControlsListItem != null) m_touchControlsListItem.Text = Localization.Translate("Touchscreen", string.Empty);
        if (m_tiltControlsListItem != null) m_tiltControlsListItem.Text = Localization.Translate("Tilt", string.Empty);
        if (m_dpadControlsListItem != null) m_dpadControlsListItem.Text = Localization.Translate("D-Pad", string.Empty);
        if (m_thumbsticksControlsListItem != null) m_thumbsticksControlsListItem.Text = Localization.Translate("Thumbstick", string.Empty);
        
        m_soundEffectsLabel.Text = Localization.Translate("Sound effects", string.Empty);
        m_musicLabel.Text = Localization.Translate("Music", string.Empty);
        m_voicesLabel.Text = Localization.Translate("Voices", string.Empty);
        m_subtitlesLabel.Text = Localization.Translate("Subtitles", string.Empty);
        m_languagesLabel.Text = Localization.Translate("Language", string.Empty);
        
        // Options menu / Controls
        m_controlsLabel.Text = Localization.Translate("Controls", string.Empty);
        m_vibrateLabel.Text = Localization.Translate("Vibration", string.Empty);
        m_horizontalInvertAxesLabel.Text = Localization.Translate("Horizontal invert", string.Empty);
        m_verticalInvertAxesLabel.Text = Localization.Translate("Vertical invert", string.Empty);
        m_horizontalSensitivityLabel.Text = Localization.Translate("Horizontal sensitivity", string.Empty);
        m_verticalSensitivityLabel.Text = Localization.Translate("Vertical sensitivity", string.Empty);
        
        // Failed menu
        m_optionsBackButton.Text = Localization.Translate("Back", "In a menu.");
        m_failedRestartButton.Text = Localization.Translate("Restart", "In a menu.");
        m_lastCheckpointButton.Text = Localization.Translate("Last checkpoint", string.Empty);
        m_failedExitButton.Text = Localization.Translate("Exit", "In a menu.");
        m_failedNextButton.Text = Localization.Translate("Next", "In a menu.");
        
        // Loading menu
        m_loadingLabel.Text = Localization.Translate("Loading", string.Empty);
        m_topTip.Text = Localization.Translate("Use headphones for an optimal experience", string.Empty);
        m_tipLabel.Text = Localization.Translate("Tip:", string.Empty);
    }
    
    private void ForwardButtonDelegate(ref POINTER_INFO ptr)
    {
        if (ptr.evt == POINTER_INFO.INPUT_EVENT.TAP)
        {
            if (RailShooterManager.Singleton.SoundEffectsOn)
            {
                m_audioSource.clip = m_forwardSounds[Random.Range(0, m_forwardSounds.Length)];
                m_audioSource.Play();
            }
            
            if (RailShooterManager.Singleton.VibrateOn)
            {
#if UNITY_ANDROID && !UNITY_EDITOR
                Vibrator.Vibrate(30);
#endif
            }
        }
    }
    
    private void BackButtonDelegate(ref POINTER_INFO ptr)
    {
        if (ptr.evt == POINTER_INFO.INPUT_EVENT.TAP)
        {
            if (RailShooterManager.Singleton.SoundEffectsOn)
            {
                m_audioSource.clip = m_backSounds[Random.Range(0, m_backSounds.Length)];
                m_audioSource.Play();
            }
            
            if (RailShooterManager.Singleton.VibrateOn)
            {
#if UNITY_ANDROID && !UNITY_EDITOR
                Vibrator.Vibrate(30);
#endif
            }
        }
    }
    
    private void ScaleEffectDelegate(ref POINTER_INFO ptr)
    {
        if ((object)ptr.targetObj != null) // prevents console error spam
        {
            if(ptr.evt == POINTER_INFO.INPUT_EVENT.PRESS)
            {
                ptr.targetObj.transform.localScale = Vector3.one * 1.12f;
            }
            else if(ptr.evt == POINTER_INFO.INPUT_EVENT.TAP ||
                    ptr.evt == POINTER_INFO.INPUT_EVENT.RELEASE_OFF ||
                    ptr.evt == POINTER_INFO.INPUT_EVENT.RELEASE)
            {
                ptr.targetObj.transform.localScale = Vector3.one;
            }
        }
    }
    
    private void MainMenuSwipeLeftDelegate(ref POINTER_INFO ptr)
    {
        if (ptr.evt == POINTER_INFO.INPUT_EVENT.TAP)
        {
            int nextIndex = m_mainMenuSwipeList.SelectedItem.Index - 1;
            
            if (nextIndex < 0)
            {
                nextIndex = m_mainMenuSwipeList.Count - 1;
            }
            
            m_mainMenuSwipeList.SetSelectedItem(nextIndex);
            
            float targetScrollPos;
            if (nextIndex == 0)
            {
                targetScrollPos = 0.0f;
            }
            else if (nextIndex == m_mainMenuSwipeList.Count - 1)
            {
                targetScrollPos = 1.0f;
            }
            else
            {
                targetScrollPos = (
                    m_mainMenuFirstItemWidth +
                    m_mainMenuListItemWidth * (nextIndex - 0.5f) -
                    m_mainMenuSwipeList.viewableArea.x / 2.0f) / m_mainMenuSwipeMaxCursorX;
            }
            
            iTween.ValueTo(
                m_mainMenuSwipeList.gameObject,
                iTween.Hash(
                    "from", m_mainMenuSwipeList.ScrollPosition,
                    "to", targetScrollPos,
                    "time", 0.6f,
                    "easetype", iTween.EaseType.easeInOutBounce,
                    "onupdate", "UpdateMainMenuListScrollPosition",
                    "onupdatetarget", gameObject,
                    "ignoretimescale", true));
            
            if (RailShooterManager.Singleton.SoundEffectsOn)
            {
                m_audioSource.clip = m_swipeSounds[Random.Range(0, m_swipeSounds.Length)];
                m_audioSource.Play();
            }
        }
    }
    
    private void MainMenuSwipeRightDelegate(ref POINTER_INFO ptr)
    {
        if (ptr.evt == POINTER_INFO.INPUT_EVENT.TAP)
        {
            int nextIndex = m_mainMenuSwipeList.SelectedItem.Index + 1;
            
            if (nextIndex >= m_mainMenuSwipeList.Count)
            {
                nextIndex = 0;
            }
            
            m_mainMenuSwipeList.SetSelectedItem(nextIndex);
            
            float targetScrollPos;
            if (nextIndex == 0)
            {
                targetScrollPos = 0.0f;
            }
            else if (nextIndex == m_mainMenuSwipeList.Count - 1)
            {
                targetScrollPos = 1.0f;
            }
            else
            {
                targetScrollPos = (
                    m_mainMenuFirstItemWidth +
                    m_mainMenuListItemWidth * (nextIndex - 0.5f) -
                    m_mainMenuSwipeList.viewableArea.x / 2.0f) / m_mainMenuSwipeMaxCursorX;
            }
            
            iTween.ValueTo(
                m_mainMenuSwipeList.gameObject,
                iTween.Hash(
                    "from", m_mainMenuSwipeList.ScrollPosition,
                    "to", targetScrollPos,
                    "time", 0.6f,
                    "easetype", iTween.EaseType.easeInOutBounce,
                    "onupdate", "UpdateMainMenuListScrollPosition",
                    "onupdatetarget", gameObject,
                    "ignoretimescale", true));
            
            if (RailShooterManager.Singleton.SoundEffectsOn)
            {
                m_audioSource.clip = m_swipeSounds[Random.Range(0, m_swipeSounds.Length)];
                m_audioSource.Play();
            }
        }
    }
    
    void UpdateMainMenuListScrollPosition(float pos)
    {
        m_mainMenuSwipeList.ScrollListTo(pos);
    }
    
    private IEnumerator LoadNewGame(int phase = 0, bool useSavedGameSettings = false)
    {
        // This method is very sensitive for changing
        // Do not destroyy elements in it without specialized knowledge
        
        phase = m_phaseIndexHack != 0 ? m_phaseIndexHack : phase;
        m_phaseIndexHack = 0;
        
        m_gameMenuPanelManager.BringIn(m_loadingPanel);
        
        List<string> tips = new List<string>();
        
        tips.Add(Localization.Translate("Aiming for the head is the most effective killing method.", string.Empty));
        tips.Add(Localization.Translate("Watch for ammo boxes, they contain ammunition that will allow your guns to fire.", string.Empty));
        tips.Add(Localization.Translate("Change the sensitivity if you can't aim quick enough.", string.Empty));
        tips.Add(Localization.Translate("Use cover to heal, or to cover.", string.Empty));
        tips.Add(Localization.Translate("If you are having trouble with a section, try a different weapon.", string.Empty));
        tips.Add(Localization.Translate("Remember: weapons have recoil that affect them.", string.Empty));
        tips.Add(Localization.Translate("Change cover points to get another angle on enemies and dodge grenades.", string.Empty));
        tips.Add(Localization.Translate("If you are having trouble progressing, try killing the guards.", string.Empty));
        tips.Add(Localization.Translate("Opening doors will allow you to move into the next room.", string.Empty));
        tips.Add(Localization.Translate("Reloading will refill your weapon with bullets.", string.Empty));
        tips.Add(Localization.Translate("To acquire more weapons, play through more of the game.", string.Empty));
        tips.Add(Localization.Translate("You are playing Heist.", string.Empty));
        tips.Add(Localization.Translate("You can select a chapter to play in the \"Chapters\" section.", string.Empty));
        tips.Add(Localization.Translate("You can resume a saved game by selecting \"Resume\" in the main menu.", string.Empty));
        tips.Add(Localization.Translate("Getting hit with bullets will damage you.", string.Empty));
        tips.Add(Localization.Translate("The tips cannot be turned off.", string.Empty));
        tips.Add(Localization.Translate("Just the tip!", string.Empty));
        
        if (phase >= 8)
        {
            tips.Add(Localization.Translate("Shoot grenades so you aren't damaged.", string.Empty));
        }
        
        if (phase >= 18)
        {
            tips.Add(Localization.Translate("The rifle shoots through several enemies at once.", string.Empty));
        }
        
        if (phase >= 22)
        {
            tips.Add(Localization.Translate("Shotgun is better for close quarters.", string.Empty));
        }
        
        m_bottomTip.Text = tips[Random.Range(0, tips.Count)];
        
        if (m_heistBackground != null)
        {
            iTween.ColorTo(
                m_heistBackground, iTween.Hash("color", new Color(0, 0, 0, 0), "time", 0.5f, "ignoretimescale", true));
        }
        
        yield return new WaitForSeconds(0.5f);
        
        if (m_heistBackground != null)
        {
            Destroy(m_heistBackground);
        }
        
        yield return new WaitForSeconds(0.5f);
        
        yield return Resources.UnloadUnusedAssets();
        
        if (!m_gameStuffLoaded)
        {
            yield return Application.LoadLevelAdditiveAsync(2);
            m_gameStuffLoaded = true;
            
            yield return null;
            yield return null;
            
            yield return Resources.UnloadUnusedAssets();
        }
        
        RailShooterManager.Singleton.UpdateOptionsStates();
        
        if (!useSavedGameSettings)
        {
            RailShooterManager.Singleton.SetDefaultGameSettings();
        }
        
        // This is a hack since first from editor doesnt work?
        while (RailShooterManager.Singleton.GamePlay == null)
        {
            yield return null;
        }

        yield return StartCoroutine(RailShooterManager.Singleton.GamePlay.StartNewGame(phase, useSavedGameSettings));
        
        yield return Resources.UnloadUnusedAssets();
        
        RailShooterManager.Singleton.GuiCamera.GetComponent<AudioListener>().enabled = false;

        m_gameMenuPanelManager.BringIn(m_inGamePanel);
        
        if (phase >= 0)
        {
            SetUpMainGameUI();
            
            // AccelerometersTilted check in case of restart rather than fresh start
            if (!useSavedGameSettings && RailShooterManager.Singleton.ControlsType == RailShooterManager.Controls.Tilt)
            {
                RailShooterManager.Singleton.InstructionsDisplay.ShowMessage(
                    Localization.Translate(
                        "Remember: the accelerometers can be re-calibrated by pausing the game.", string.Empty),
                    MessageDisplayer.InstructionsColor,
                    5.0f,
                    0.5f,
                    true);
            }
        }
        else
        {
            m_weaponsBoard.controlIsEnabled = false;
            m_weaponsBoard.SetColor(m_disabledColor);
        }
        
        // Reset state if restarted during a cut scene
        IsInCutSceneMode = false;
        
        SwitchToGameMode();
    }
    
    private void NewGameDelegate(ref POINTER_INFO ptr)
    {
        if (ptr.evt == POINTER_INFO.INPUT_EVENT.TAP)
        {
            StartCoroutine(LoadNewGame());
        }
    }
    
    private void TutorialDelegate(ref POINTER_INFO ptr)
    {
        if (ptr.evt == POINTER_INFO.INPUT_EVENT.TAP)
        {
            StartCoroutine(LoadNewGame(-1));
        }
    }
    
    private void QuitDelegate(ref POINTER_INFO ptr)
    {
        if (Application.platform != RuntimePlatform.IPhonePlayer && ptr.evt == POINTER_INFO.INPUT_EVENT.TAP)
        {
            m_gameMenuPanelManager.BringIn(m_quitConfirmPanel);
        }
    }
    
    private void ConfirmQuitDelegate(ref POINTER_INFO ptr)
    {
        if (ptr.evt == POINTER_INFO.INPUT_EVENT.TAP)
        {
            Application.Quit();
        }
    }
    
    private void CancelQuitDelegate(ref POINTER_INFO ptr)
    {
        if (ptr.evt == POINTER_INFO.INPUT_EVENT.TAP)
        {
            m_gameMenuPanelManager.BringIn(m_mainMenuPanel);
        }
    }
    
    private void ChapterFirstShootoutDelegate(ref POINTER_INFO ptr)
    {
        if (ptr.evt == POINTER_INFO.INPUT_EVENT.TAP)
        {
            StartCoroutine(LoadNewGame(1));
        }
    }
    
    private void ChapterTellerDelegate(ref POINTER_INFO ptr)
    {
        if (ptr.evt == POINTER_INFO.INPUT_EVENT.TAP)
        {
            StartCoroutine(LoadNewGame(13));
        }
    }
    
    private void ChapterManagerDelegate(ref POINTER_INFO ptr)
    {
        if (ptr.evt == POINTER_INFO.INPUT_EVENT.TAP)
        {
            StartCoroutine(LoadNewGame(20));
        }
    }
    
    private void ChapterBoardRoomDelegate(ref POINTER_INFO ptr)
    {
        if (ptr.evt == POINTER_INFO.INPUT_EVENT.TAP)
        {
            StartCoroutine(LoadNewGame(27));
        }
    }
    
    private void ChapterElevatorDelegate(ref POINTER_INFO ptr)
    {
        if (ptr.evt == POINTER_INFO.INPUT_EVENT.TAP)
        {
            StartCoroutine(LoadNewGame(39));
        }
    }
    
    private void ChapterIrishDelegate(ref POINTER_INFO ptr)
    {
        if (ptr.evt == POINTER_INFO.INPUT_EVENT.TAP)
        {
            StartCoroutine(LoadNewGame(47));
        }
    }
    
    private void ChapterBankSurroundedDelegate(ref POINTER_INFO ptr)
    {
        if (ptr.evt == POINTER_INFO.INPUT_EVENT.TAP)
        {
            StartCoroutine(LoadNewGame(53));
        }
    }

    public void SetUpTutorialUI ()
    {
        m_reloadButton.Hide(true);
        m_fireReloadButton.Hide(true);
        
        if (RailShooterManager.Singleton.XperiaInput.PhoneSlidOpen)
        {
            ShowPlaystationPad();
        }
    }
    
    public void PulseSwapButton ()
    {
        StartAnimateUIElement(m_weaponsBoard.gameObject, 0.85f, 0.8f, iTween.EaseType.easeOutBack, iTween.LoopType.pingPong);
        m_weaponsBoard.Hide(false);
        m_weaponsBoard.controlIsEnabled = true;
        m_weaponsBoard.SetColor(m_normalColor);
        
        if (RailShooterManager.Singleton.XperiaInput.IsXperiaPlay)
        {
            m_playStationCircle.SetActiveRecursively(true);
        }
    }
    
    public void StopPulseSwapButton ()
    {
        StopAnimateUIElement(m_weaponsBoard.gameObject);
        
        if (RailShooterManager.Singleton.XperiaInput.IsXperiaPlay)
        {
            m_playStationCircle.SetActiveRecursively(false);
        }
    }
    
    public void PulseFireButton ()
    {
        StartAnimateUIElement(m_fireReloadButton.gameObject, 0.85f, 0.8f, iTween.EaseType.easeOutBack, iTween.LoopType.pingPong);
        m_fireReloadButton.Hide(false);
        m_fireReloadButton.controlIsEnabled = true;
        m_fireReloadButton.SetColor(m_normalColor);
        
        if (RailShooterManager.Singleton.XperiaInput.IsXperiaPlay)
        {
            m_playStationRightShoulder.SetActiveRecursively(true);
        }
    }
    
    public void StopPulseFireButton ()
    {
        StopAnimateUIElement(m_fireReloadButton.gameObject);

        if (RailShooterManager.Singleton.XperiaInput.IsXperiaPlay)
        {
            m_playStationRightShoulder.SetActiveRecursively(false);
        }
    }
    
    public void PulseReloadButton ()
    {
        StartAnimateUIElement(m_fireReloadButton.gameObject, 0.85f, 0.8f, iTween.EaseType.easeOutBack, iTween.LoopType.pingPong);
        SetFireReloadState(false);
        m_reloadButton.Hide(false);
        m_fireReloadButton.controlIsEnabled = true;
        m_fireReloadButton.SetColor(m_normalColor);
        m_reloadButton.SetColor(m_normalColor);
        
        if (RailShooterManager.Singleton.XperiaInput.IsXperiaPlay)
        {
            m_playStationSquare.SetActiveRecursively(true);
        }
    }
    
    public void StopPulseReloadButton ()
    {
        StopAnimateUIElement(m_fireReloadButton.gameObject);

        if (RailShooterManager.Singleton.XperiaInput.IsXperiaPlay)
        {
            m_playStationSquare.SetActiveRecursively(false);
        }
    }
    
    public void PulseDuckButton ()
    {
        if (m_duckButton != null)
        {
            StartAnimateUIElement(m_duckButton.gameObject, 0.85f, 0.8f, iTween.EaseType.easeOutBack, iTween.LoopType.pingPong);
            m_duckButton.Hide(false);
            m_duckButton.controlIsEnabled = true;
            m_duckButton.SetColor(m_normalColor);
            
            if (RailShooterManager.Singleton.XperiaInput.IsXperiaPlay)
            {
                m_playStationLeftShoulder.SetActiveRecursively(true);
            }
        }
    }
    
    public void StopPulseDuckButton ()
    {
        StopAnimateUIElement(m_duckCrouchingButton.gameObject);
            
        DisableDuckButton(true);

        if (RailShooterManager.Singleton.XperiaInput.IsXperiaPlay)
        {
            m_playStationLeftShoulder.SetActiveRecursively(false);
        }
    }
    
    public void StartChangeCoverPointTutorial()
    {
        if (RailShooterManager.Singleton.XperiaInput.IsXperiaPlay)
        {
            m_playStationCross.SetActiveRecursively(true);
        }
    }
    
    public void StopChangeCoverPointTutorial()
    {
        if (RailShooterManager.Singleton.XperiaInput.IsXperiaPlay)
        {
            m_playStationCross.SetActiveRecursively(false);
        }
    }
    
    public void StartCameraTutorial()
    {
        if (RailShooterManager.Singleton.XperiaInput.IsXperiaPlay)
        {
            m_playStationLeftArrow.SetActiveRecursively(true);
            m_playStationRightArrow.SetActiveRecursively(true);
            m_playStationUpArrow.SetActiveRecursively(true);
            m_playStationDownArrow.SetActiveRecursively(true);
        }
    }
    
    public void StopCameraTutorial()
    {
        if (RailShooterManager.Singleton.XperiaInput.IsXperiaPlay)
        {
            m_playStationLeftArrow.SetActiveRecursively(false);
            m_playStationRightArrow.SetActiveRecursively(false);
            m_playStationUpArrow.SetActiveRecursively(false);
            m_playStationDownArrow.SetActiveRecursively(false);
        }
    }
    
    public void SetUpMainGameUI ()
    {
        SetFireReloadState(!(RailShooterManager.Singleton.Player == null || RailShooterManager.Singleton.Player.IsDucking));
        m_fireReloadButton.controlIsEnabled = true;
        
        m_fireReloadButton.SetColor(m_normalColor);
        m_fireReloadButton.Hide(false);
        
        m_weaponsBoard.controlIsEnabled = true;
        m_weaponsBoard.SetColor(m_normalColor);
        m_weaponsBoard.Hide(false);
    }
    
    public void SetFireReloadState (bool fire)
    {
        if (!fire)
        {
            POINTER_INFO ptr = new POINTER_INFO();
            ptr.evt = POINTER_INFO.INPUT_EVENT.RELEASE;
            FireDelegate(ref ptr);
        }
        
        m_reloadButton.SetColor(m_fireReloadButton.color);
        m_reloadButton.Hide(fire);
        m_gunBlast.transform.localScale = Vector3.zero;
        
        if(fire)
        {
            m_fireReloadButton.SetInputDelegate(FireDelegate);
        }
        else
        {
            m_fireReloadButton.SetInputDelegate(ReloadDelegate);
        }
    }
    
    private void SwitchToGameMode()
    {
        Screen.sleepTimeout = SleepTimeout.NeverSleep;
        
        POINTER_INFO ptr = new POINTER_INFO();
        ptr.evt = POINTER_INFO.INPUT_EVENT.RELEASE_OFF;
        
        m_frameParent.SetActiveRecursively(false);
        
        RailShooterManager.Singleton.GuiCamera.clearFlags = CameraClearFlags.Depth;
		RailShooterManager.Singleton.GuiCamera.GetComponent<AudioListener>().enabled = false;
		
        if (Camera.main != null)
        {
            Camera.main.GetComponent<AudioListener>().enabled = true;
        }
        
        if (!RailShooterManager.Singleton.IsInTutorialMode)
        {
            HidePlayStationPad();

            // This fixes a visual bug where buttons will appear visually pressed at start
            m_fireReloadButton.controlIsEnabled = true;
            m_fireReloadButton.SetColor(m_normalColor);
            
            m_weaponsBoard.controlIsEnabled = true;
            m_weaponsBoard.SetColor(m_normalColor);
            
            m_pauseButton.controlIsEnabled = true;
            
            m_pauseButton.OnInput(ptr);
            m_fireReloadButton.OnInput(ptr);
            m_weaponsBoard.OnInput(ptr);
        }
        
        m_isInPauseMode = false;
        
        m_fireReloadButton.gameObject.SetActiveRecursively(!m_isInCutSceneMode);
        m_duckButtonsParent.gameObject.SetActiveRecursively(!m_isInCutSceneMode);
        m_weaponsBoard.gameObject.SetActiveRecursively(!m_isInCutSceneMode);
    }
    
    private void SwitchToPauseMode()
    {
        Screen.sleepTimeout = 30;
        
        m_isFiring = false;
        
        if (RailShooterManager.Singleton.Player != null)
        {
            RailShooterManager.Singleton.Player.StopFiring();
        }
        
        RailShooterManager.Singleton.GuiCamera.GetComponent<AudioListener>().enabled = true;
		
        if (Camera.main != null)
        {
            Camera.main.GetComponent<AudioListener>().enabled = false;
        }
        
        m_frameParent.SetActiveRecursively(true);

        if (!RailShooterManager.Singleton.IsInTutorialMode)
        {
            m_fireReloadButton.controlIsEnabled = false;
            m_fireReloadButton.SetColor(m_disabledColor);
            
            m_weaponsBoard.controlIsEnabled = false;
            m_weaponsBoard.SetColor(m_disabledColor);
        }
        
        RailShooterManager.Singleton.GuiCamera.clearFlags = CameraClearFlags.SolidColor;
        
        m_isInPauseMode = true;
    }
    
    private void FireDelegate(ref POINTER_INFO ptr)
    {
        if (ptr.evt == POINTER_INFO.INPUT_EVENT.PRESS)
        {
            if (RailShooterManager.Singleton.Player != null && !RailShooterManager.Singleton.Player.IsDead)
            {
                if (RailShooterManager.Singleton.IsInTutorialMode)
                {
                    StopPulseFireButton();
                    m_fireReloadButton.controlIsEnabled = false;
                    m_fireReloadButton.SetColor(m_disabledColor);
                    RailShooterManager.Singleton.Tutorial.FireCompleted = true;
                    RailShooterManager.Singleton.Player.BroadcastMessage("FireTutorial", SendMessageOptions.DontRequireReceiver);
                }
                else
                {
                    m_isFiring = true;
                    m_fireReloadButton.SetColor(m_activeColor);
                    iTween.ScaleTo(m_gunBlast.gameObject, iTween.Hash("scale", Vector3.one, "time", 0.08f, "easetype", iTween.EaseType.easeOutQuad, "ignoretimescale", true));
                    RailShooterManager.Singleton.Player.StartFiring();
                }
            }
        }
        else if (ptr.evt == POINTER_INFO.INPUT_EVENT.RELEASE ||
            ptr.evt == POINTER_INFO.INPUT_EVENT.RELEASE_OFF ||
            ptr.evt == POINTER_INFO.INPUT_EVENT.TAP)
        {
            m_isFiring = false;
            m_fireReloadButton.SetColor(m_normalColor);

            if (RailShooterManager.Singleton.Player != null && !RailShooterManager.Singleton.Player.IsDead)
            {
                RailShooterManager.Singleton.Player.StopFiring();
            }
            iTween.ScaleTo(m_gunBlast.gameObject, iTween.Hash("scale", Vector3.zero, "time", 0.08f, "easetype", iTween.EaseType.easeOutQuad, "ignoretimescale", true));
        }
    }
    
    private void ReloadDelegate(ref POINTER_INFO ptr)
    {
        if (ptr.evt == POINTER_INFO.INPUT_EVENT.PRESS)
        {
            if (RailShooterManager.Singleton.Player != null && !RailShooterManager.Singleton.Player.IsDead)
            {
                if (RailShooterManager.Singleton.IsInTutorialMode)
                {
                    if (!RailShooterManager.Singleton.Tutorial.ReloadCompleted)
                    {
                        RailShooterManager.Singleton.Player.BroadcastMessage("Reload", SendMessageOptions.DontRequireReceiver);
                        StopPulseReloadButton();
                        m_fireReloadButton.controlIsEnabled = false;
                        m_fireReloadButton.SetColor(m_disabledColor);
                        m_reloadButton.controlIsEnabled = false;
                        m_reloadButton.SetColor(m_disabledColor);
                        RailShooterManager.Singleton.Tutorial.ReloadCompleted = true;
                    }
                }
                else
                {
                    m_fireReloadButton.SetColor(m_activeColor);
                    m_reloadButton.SetColor(m_activeColor);

                    RailShooterManager.Singleton.Player.BroadcastMessage("Reload", SendMessageOptions.DontRequireReceiver);   
                }
            }
        }
        else if (ptr.evt == POINTER_INFO.INPUT_EVENT.DRAG)
        {
            ptr.evt = POINTER_INFO.INPUT_EVENT.RELEASE_OFF;
        }

        if (ptr.evt == POINTER_INFO.INPUT_EVENT.RELEASE ||
            ptr.evt == POINTER_INFO.INPUT_EVENT.RELEASE_OFF ||
            ptr.evt == POINTER_INFO.INPUT_EVENT.TAP)
        {
            m_fireReloadButton.SetColor(m_normalColor);
            m_reloadButton.SetColor(m_normalColor);
        }
    }
    
    private void DuckDelegate(ref POINTER_INFO ptr)
    {
        if (ptr.evt == POINTER_INFO.INPUT_EVENT.PRESS)
        {
            if (RailShooterManager.Singleton.Player != null && !RailShooterManager.Singleton.Player.IsDead)
            {
                m_duckButton.SetColor(m_activeColor);
                
                if (RailShooterManager.Singleton.IsInTutorialMode)
                {
                    if (!RailShooterManager.Singleton.Tutorial.DuckCompleted)
                    {
                        RailShooterManager.Singleton.Player.Duck();
                        StopPulseDuckButton();
                        RailShooterManager.Singleton.Tutorial.DuckCompleted = true;
                    }
                }
                else
                {
                    POINTER_INFO ptr2 = new POINTER_INFO();
                    ptr2.evt = POINTER_INFO.INPUT_EVENT.RELEASE_OFF;
                    m_fireReloadButton.OnInput(ptr2);

                    if (!RailShooterManager.Singleton.Player.IsChangingCoverPoint)
                    {
                        RailShooterManager.Singleton.Player.Duck();
                    }
                }
            }
        }
        else if (ptr.evt == POINTER_INFO.INPUT_EVENT.RELEASE ||
            ptr.evt == POINTER_INFO.INPUT_EVENT.RELEASE_OFF ||
            ptr.evt == POINTER_INFO.INPUT_EVENT.TAP)
        {
            if (!RailShooterManager.Singleton.IsInTutorialMode)
            {
                m_duckButton.SetColor(m_normalColor);
                
                if (RailShooterManager.Singleton.Player != null && !RailShooterManager.Singleton.Player.IsDead)
                {
                    if (!RailShooterManager.Singleton.Player.IsChangingCoverPoint)
                    {
                        RailShooterManager.Singleton.Player.PokeOut();
                    }
                }
                
                SetFireReloadState(true);
            }
        }
    }
    
    private void SwapDelegate(ref POINTER_INFO ptr)
    {
        if (ptr.evt == POINTER_INFO.INPUT_EVENT.PRESS)
        {
            if (RailShooterManager.Singleton.Player != null && RailShooterManager.Singleton.Player.CanSwitchWeapons && !RailShooterManager.Singleton.Player.IsDead &&
                RailShooterManager.Singleton.GamePlay.CurrentPhase != 42 &&
                RailShooterManager.Singleton.GamePlay.CurrentPhase != 61)
            {
                RailShooterManager.Singleton.Player.StopCoroutine("NextWeapon");
                RailShooterManager.Singleton.Player.StartCoroutine("NextWeapon");
                
                if (RailShooterManager.Singleton.IsInTutorialMode)
                {
                    StopPulseSwapButton();
                    m_weaponsBoard.controlIsEnabled = false;
                    m_weaponsBoard.SetColor(m_disabledColor);
                    RailShooterManager.Singleton.Tutorial.SwapCompleted = true;
                }
                else
                {
                    m_weaponsBoard.SetColor(m_activeColor);
                }
            }
        }
        else if (ptr.evt == POINTER_INFO.INPUT_EVENT.DRAG)
        {
            ptr.evt = POINTER_INFO.INPUT_EVENT.RELEASE_OFF;
        }

        if (ptr.evt == POINTER_INFO.INPUT_EVENT.RELEASE_OFF ||
            ptr.evt == POINTER_INFO.INPUT_EVENT.RELEASE ||
            ptr.evt == POINTER_INFO.INPUT_EVENT.TAP)
        {
            m_weaponsBoard.SetColor(m_normalColor);
        }
    }
    
    private void UpdateAccelerometersMessage(float a)
    {
        Color col = m_accelerometersCalibratedMessage.Color;
        col.a = a;
        m_accelerometersCalibratedMessage.SetColor(col);
    }
    
    private void PauseDelegate(ref POINTER_INFO ptr)
    {
        if (ptr.evt == POINTER_INFO.INPUT_EVENT.TAP && m_currentPanel == m_inGamePanel && m_pauseButton.gameObject.active)
        {
            PlayerPrefs.Save();
            RailShooterManager.Singleton.GamePlay.CalibrateAccelerometers();
            SwitchToPauseMode();
            m_gameMenuPanelManager.BringIn(m_pauseMenuPanel);
            m_pauseButton.SetControlState(UIButton.CONTROL_STATE.NORMAL);
            RailShooterManager.Singleton.AmbientLoopManager.PauseMusic();
            RailShooterManager.Singleton.SoundEffectsManager.PauseAll();
            m_timeScaleBackup = Time.timeScale;
            Time.timeScale = 0.0f;
            RailShooterManager.Singleton.GuiCamera.clearFlags = CameraClearFlags.SolidColor;
            
            m_isInPauseMode = true;
            
            m_pausedWithTilt = false;
            
            if (RailShooterManager.Singleton.IsInTutorialMode)
            {
                HidePlayStationPad();
            }
        }
    }
    
    private void ResumeGameDelegate(ref POINTER_INFO ptr)
    {
        if (ptr.evt == POINTER_INFO.INPUT_EVENT.TAP && m_currentPanel == m_pauseMenuPanel)
        {
            m_gameMenuPanelManager.BringIn(m_inGamePanel);
            SwitchToGameMode();
            RailShooterManager.Singleton.UpdateOptionsStates();
            m_isInPauseMode = false;
            Time.timeScale = m_timeScaleBackup;
            RailShooterManager.Singleton.GuiCamera.clearFlags = CameraClearFlags.Depth;
            RailShooterManager.Singleton.AmbientLoopManager.ResumeMusic();
            RailShooterManager.Singleton.SoundEffectsManager.ResumeAll();
            
            if (!RailShooterManager.Singleton.IsInTutorialMode)
            {
                SetFireReloadState(RailShooterManager.Singleton.Player == null || !RailShooterManager.Singleton.Player.IsDucking);
            }
            else if (RailShooterManager.Singleton.XperiaInput.PhoneSlidOpen)
            {
                ShowPlaystationPad();
            }
        }
    }

    private void CreditNextButtonDelegate(ref POINTER_INFO ptr)
    {
        if (ptr.evt == POINTER_INFO.INPUT_EVENT.TAP)
        {
            m_creditsNextButton.Hide(true);
            m_lastCheckpointButton.Hide(true);
            m_failedExitButton.Hide(true);
            m_failedRestartButton.Hide(true);
            
            ShowFailedMenu(false);
            
            m_creditsBackButton.Hide(false);
        }
    }
    
    private void FailedNextButtonDelegate(ref POINTER_INFO ptr)
    {
        if (ptr.evt == POINTER_INFO.INPUT_EVENT.TAP)
        {
            m_failedNextButton.Hide(true);
            
            m_gameMenuPanelManager.BringIn(m_mainMenuPanel);
            m_lastCheckpointButton.Hide(false);
            m_failedExitButton.Hide(false);
            m_failedRestartButton.Hide(false);
            
            m_endCreditsMode = false;
        }
    }
    
    private void RestartDelegate(ref POINTER_INFO ptr)
    {
        if (ptr.evt == POINTER_INFO.INPUT_EVENT.TAP)
        {
            m_shakeIndicator.Hide(true);
            SetFireReloadState(true);
            ResetPlayStationPad();
            DisableDuckButton(false);
            RailShooterManager.Singleton.GamePlay.CleanUpScene();
            RailShooterManager.Singleton.UpdateOptionsStates();
            RailShooterManager.Singleton.SetDefaultGameSettings();
            Time.timeScale = 1.0f;
            RailShooterManager.Singleton.GamePlay.DestroyPlayer();
            StartCoroutine(LoadNewGame(RailShooterManager.Singleton.IsInTutorialMode ? -1 : 0));
        }
    }
    
    private void ExitDelegate(ref POINTER_INFO ptr)
    {
        if (ptr.evt == POINTER_INFO.INPUT_EVENT.TAP)
        {
            RailShooterManager.Singleton.GamePlay.CleanUpScene();
            RailShooterManager.Singleton.GamePlay.DestroyPlayer();
            SetFrameMode(true);
            m_gameMenuPanelManager.BringIn(m_endCreditsMode ? m_creditsPanel : m_mainMenuPanel);
            
            if (m_endCreditsMode)
            {
                m_creditsRollList.ScrollListTo(-0.35f);
                m_creditsBackButton.Hide(true);
                m_creditsNextButton.Hide(true);
                PlayerPrefs.SetInt("ZALRITRA_RS_LastCompletedPhase", 0);
            }
            
            m_resumeSavedGameAllowed = (PlayerPrefs.GetInt("ZALRITRA_RS_LastCompletedPhase", 0) > 0);
            
            m_resumeFromSavedGameButton.spriteText.SetColor(
                m_resumeSavedGameAllowed ? Color.white : new Color(0.35f, 0.35f, 0.35f, 0.75f));
            m_resumeFromSavedGameButton.controlIsEnabled = m_resumeSavedGameAllowed;
            
            ResetPlayStationPad();
            Time.timeScale = 1.0f;
            
            if (m_heistBackground == null)
            {
                m_heistBackground = (GameObject)GameObject.Instantiate(m_heistBackgroundPrefab);
                m_heistBackground.transform.parent = RailShooterManager.Singleton.GuiCamera.transform;
                m_heistBackground.transform.localPosition = m_heistBackgroundPrefab.transform.position;
                m_heistBackground.transform.localRotation = m_heistBackgroundPrefab.transform.rotation;
                
                Vector3 pos = m_heistBackground.transform.localPosition;
                pos.x = m_heistBackgroundOffsetX;
                m_heistBackground.transform.localPosition = pos;
                
                if (RailShooterManager.Singleton.MusicOn)
                {
                    m_heistBackground.audio.volume = 0.0f;
                    m_heistBackground.audio.Play();
                    iTween.AudioTo(m_heistBackground, 1.0f, 1.0f, 3.0f);
                }
            }
            
            // Unload all potentially loaded areas and characters
            
            if (RailShooterManager.Singleton.BackHallway != null)
            {
                RailShooterManager.Singleton.BackHallway.Unload(0.0f);
            }
            
            if (RailShooterManager.Singleton.BankDoors != null)
            {
                RailShooterManager.Singleton.BankDoors.Unload(0.0f);
            }
            
            if (RailShooterManager.Singleton.Elevator != null)
            {
                RailShooterManager.Singleton.Elevator.Unload(0.0f);
            }
            
            if (RailShooterManager.Singleton.MainHall != null)
            {
                RailShooterManager.Singleton.MainHall.Unload(0.0f);
            }
            
            if (RailShooterManager.Singleton.Street != null)
            {
                RailShooterManager.Singleton.Street.Unload(0.0f);
            }
            
            if (RailShooterManager.Singleton.Van != null)
            {
                RailShooterManager.Singleton.Van.Unload(0.0f);
            }
            
            if (RailShooterManager.Singleton.Vault != null)
            {
                RailShooterManager.Singleton.Vault.Unload(0.0f);
            }
            
            if (RailShooterManager.Singleton.InsideCivilians != null)
            {
                RailShooterManager.Singleton.InsideCivilians.Unload(0.0f);
            }
            
            if (RailShooterManager.Singleton.Carol != null)
            {
                Destroy(RailShooterManager.Singleton.Carol.gameObject);
            }
            
            if (RailShooterManager.Singleton.WildBill != null)
            {
                Destroy(RailShooterManager.Singleton.WildBill.gameObject);
            }
            
            if (RailShooterManager.Singleton.Michael != null)
            {
                Destroy(RailShooterManager.Singleton.Michael.gameObject);
            }
        }
    }
    
    public void EndCredits()
    {
        m_endCreditsMode = true;
        
        SwitchToPauseMode();
        RailShooterManager.Singleton.StatisticsManager.GatherStats();
        
        POINTER_INFO ptr = new POINTER_INFO();
        ptr.evt = POINTER_INFO.INPUT_EVENT.TAP;
        ExitDelegate(ref ptr);
    }
    
    void HoursMinutesSeconds(float seconds, out int h, out int m, out int s)
    {
        h = Mathf.FloorToInt(seconds / 3600);
        seconds -= h * 3600;
        m = Mathf.FloorToInt(seconds / 60);
        seconds -= m * 60;
        s = Mathf.FloorToInt(seconds);
    }
    
    public void ShowFailedMenu(bool died = true)
    {
        if (died)
        {
            m_timeScaleBackup = Time.timeScale;
            Time.timeScale = 0.0f;
            
            SwitchToPauseMode();
            
            m_failedNextButton.Hide(true);
        }
        else
        {
            m_failedNextButton.Hide(false);
        }

        SortedList<float, GameObject> times = new SortedList<float, GameObject>();
        GenericWeapon weapon;
        
        int totalShotsAccurate = 0;
        
        if (RailShooterManager.Singleton.Player == null || RailShooterManager.Singleton.Player.HasWeapon(RailShooterManager.Singleton.GamePlay.m_availableWeapons[3])) // shotgun
        {
            weapon = RailShooterManager.Singleton.GamePlay.m_availableWeapons[3];
            
            if (m_shotgunStatsInstance == null)
            {
                m_shotgunStatsInstance = (GameObject)GameObject.Instantiate(m_shotgunStatsPrefab);
                m_shotgunStatsInstance.transform.parent = m_failedPanel.transform;
            }

            m_shotgunStatsInstance.transform.FindChild("Accuracy").GetComponent<SpriteText>().Text =
                string.Format("{0:0.0%}", weapon.ShotsFired == 0 ? 0.0f : (weapon.ShotsToEnemies + weapon.ShotsToGrenades + weapon.ShotsToBreakableProps) / (float)weapon.ShotsFired);
            
            int h, m, s;
            HoursMinutesSeconds(weapon.TimeActive, out h, out m, out s);
            m_shotgunStatsInstance.transform.FindChild("Time").GetComponent<SpriteText>().Text =
                (h > 0 ? h + ":" : string.Empty) +
                string.Format("{0:00}", m) + ":" + string.Format("{0:00}", s);

            times.Add(weapon.TimeActive, m_shotgunStatsInstance);
            
            totalShotsAccurate += weapon.ShotsToEnemies;
        }
        else if (m_shotgunStatsInstance != null)
        {
            Destroy(m_shotgunStatsInstance);
        }

        if (RailShooterManager.Singleton.Player == null || RailShooterManager.Singleton.Player.HasWeapon(RailShooterManager.Singleton.GamePlay.m_availableWeapons[2])) // rifle
        {
            weapon = RailShooterManager.Singleton.GamePlay.m_availableWeapons[2];
            
            if (m_rifleStatsInstance == null)
            {
                m_rifleStatsInstance = (GameObject)GameObject.Instantiate(m_rifleStatsPrefab);
                m_rifleStatsInstance.transform.parent = m_failedPanel.transform;
            }
            
            m_rifleStatsInstance.transform.FindChild("Accuracy").GetComponent<SpriteText>().Text =
                string.Format("{0:0.0%}", weapon.ShotsFired == 0 ? 0.0f : (weapon.ShotsToEnemies + weapon.ShotsToGrenades + weapon.ShotsToBreakableProps) / (float)weapon.ShotsFired);
            
            int h, m, s;
            HoursMinutesSeconds(weapon.TimeActive, out h, out m, out s);
            m_rifleStatsInstance.transform.FindChild("Time").GetComponent<SpriteText>().Text =
                (h > 0 ? h + ":" : string.Empty) +
                string.Format("{0:00}", m) + ":" + string.Format("{0:00}", s);

            while (times.ContainsKey(weapon.TimeActive))
            {
                weapon.TimeActive += 0.0001f;
            }
            
            times.Add(weapon.TimeActive, m_rifleStatsInstance);
            
            totalShotsAccurate += weapon.ShotsToEnemies;
        }
        else if (m_rifleStatsInstance != null)
        {
            Destroy(m_rifleStatsInstance);
        }

        if (RailShooterManager.Singleton.Player == null || RailShooterManager.Singleton.Player.HasWeapon(RailShooterManager.Singleton.GamePlay.m_availableWeapons[1])) // pistol
        {
            weapon = RailShooterManager.Singleton.GamePlay.m_availableWeapons[1];
            
            if (m_pistolStatsInstance == null)
            {
                m_pistolStatsInstance = (GameObject)GameObject.Instantiate(m_pistolStatsPrefab);
                m_pistolStatsInstance.transform.parent = m_failedPanel.transform;
            }
            
            m_pistolStatsInstance.transform.FindChild("Accuracy").GetComponent<SpriteText>().Text =
                string.Format("{0:0.0%}", weapon.ShotsFired == 0 ? 0.0f : (weapon.ShotsToEnemies + weapon.ShotsToGrenades + weapon.ShotsToBreakableProps) / (float)weapon.ShotsFired);
            
            int h, m, s;
            HoursMinutesSeconds(weapon.TimeActive, out h, out m, out s);
            m_pistolStatsInstance.transform.FindChild("Time").GetComponent<SpriteText>().Text =
                (h > 0 ? h + ":" : string.Empty) +
                string.Format("{0:00}", m) + ":" + string.Format("{0:00}", s);
            
            while (times.ContainsKey(weapon.TimeActive))
            {
                weapon.TimeActive += 0.0001f;
            }
            
            times.Add(weapon.TimeActive, m_pistolStatsInstance);
            
            totalShotsAccurate += weapon.ShotsToEnemies;
        }
        else if (m_pistolStatsInstance != null)
        {
            Destroy(m_pistolStatsInstance);
        }

        weapon = RailShooterManager.Singleton.GamePlay.m_availableWeapons[0];
        
        if (m_tommyStatsInstance == null)
        {
            m_tommyStatsInstance = (GameObject)GameObject.Instantiate(m_tommyStatsPrefab);
            m_tommyStatsInstance.transform.parent = m_failedPanel.transform;
        }
        
        m_tommyStatsInstance.transform.FindChild("Accuracy").GetComponent<SpriteText>().Text =
            string.Format("{0:0.0%}", weapon.ShotsFired == 0 ? 0.0f : (weapon.ShotsToEnemies + weapon.ShotsToGrenades + weapon.ShotsToBreakableProps) / (float)weapon.ShotsFired);
        
        int h2, m2, s2;
        HoursMinutesSeconds(weapon.TimeActive, out h2, out m2, out s2);
        m_tommyStatsInstance.transform.FindChild("Time").GetComponent<SpriteText>().Text =
            (h2 > 0 ? h2 + ":" : string.Empty) +
            string.Format("{0:00}", m2) + ":" + string.Format("{0:00}", s2);
        
        while (times.ContainsKey(weapon.TimeActive))
        {
            weapon.TimeActive += 0.0001f;
        }
        
        times.Add(weapon.TimeActive, m_tommyStatsInstance);
        
        totalShotsAccurate += weapon.ShotsToEnemies;
        
        int i = 0;
        
        float offset = times.Values.Count == 2 ? 9.0f :
            (times.Values.Count == 3 ? 4.0f : 0.0f);
        
        foreach (GameObject timeObject in times.Values)
        {
            if (i == 3)
            {
                timeObject.transform.localPosition = m_tommyStatsPrefab.transform.position + Vector3.left * offset;
            }
            else if (i == 2)
            {
                timeObject.transform.localPosition = m_pistolStatsPrefab.transform.position + Vector3.left * offset;
            }
            else if (i == 1)
            {
                timeObject.transform.localPosition = m_rifleStatsPrefab.transform.position + Vector3.left * offset;
            }
            else if (i == 0)
            {
                timeObject.transform.localPosition = m_shotgunStatsPrefab.transform.position + Vector3.left * offset;
            }
            
            ++i;
        }
        
        m_headShotsStats.Text = string.Empty + RailShooterManager.Singleton.StatisticsManager.HeadShots;
        m_torsoShotsStats.Text = string.Empty + RailShooterManager.Singleton.StatisticsManager.UpperBodyShots;
        m_legsShotsStats.Text = string.Empty + RailShooterManager.Singleton.StatisticsManager.LegsShots;
        m_ammoStats.Text = string.Empty + RailShooterManager.Singleton.StatisticsManager.AmmoBoxesPickedUp;
        
        m_damageStats.Text = string.Empty + (
            RailShooterManager.Singleton.StatisticsManager.BrokenBusts * 150 + // Bust           150
            RailShooterManager.Singleton.StatisticsManager.BrokenChandeliers * 350 + // Chandelier     350
            RailShooterManager.Singleton.StatisticsManager.BrokenDeers * 200 + // Deer           200
            RailShooterManager.Singleton.StatisticsManager.BrokenGlasses * 10 + // Glass            10
            RailShooterManager.Singleton.StatisticsManager.BrokenGramophones * 80 + // Gramophone      80
            RailShooterManager.Singleton.StatisticsManager.BrokenGreenChairs * 20 + // Green Chair     20
            RailShooterManager.Singleton.StatisticsManager.BrokenJugs * 15 + // Jug             15
            RailShooterManager.Singleton.StatisticsManager.BrokenLeatherChairs * 60 + // Leather Chair   60
            RailShooterManager.Singleton.StatisticsManager.BrokenMugs * 10 + // Mug             10
            RailShooterManager.Singleton.StatisticsManager.BrokenPalletTrolleys * 70 + // Pallet Trolley  70
            RailShooterManager.Singleton.StatisticsManager.BrokenPlants * 40 + // Plant           40
            RailShooterManager.Singleton.StatisticsManager.BrokenRadios * 80 + // Radio           80
            RailShooterManager.Singleton.StatisticsManager.BrokenStools * 50 + // Stool           50
            RailShooterManager.Singleton.StatisticsManager.BrokenTills * 75 + // Till            75
            RailShooterManager.Singleton.StatisticsManager.BrokenTypewriters * 70 + // Typewriter      70
            RailShooterManager.Singleton.StatisticsManager.BrokenVases * 250); // Vase           250
        
        if (died)
        {
            if (RailShooterManager.Singleton.StatisticsManager.AmmoBoxesPickedUp == 0 && Random.value < 0.8f)
            {
                m_failedMessage.Text = Localization.Translate("Pickup ammo, you amateur", string.Empty);
            }
            else
            {
                List<string> messages = new List<string>();
                
                if (totalShotsAccurate > 0)
                {
                    if (RailShooterManager.Singleton.StatisticsManager.HeadShots >= RailShooterManager.Singleton.StatisticsManager.UpperBodyShots)
                    {
                        if (RailShooterManager.Singleton.StatisticsManager.UpperBodyShots >= RailShooterManager.Singleton.StatisticsManager.LegsShots)
                        {
                            // Headshots are best
                            messages.Add(Localization.Translate("Heads will roll", string.Empty));
                        }
                        else if (RailShooterManager.Singleton.StatisticsManager.LegsShots >= RailShooterManager.Singleton.StatisticsManager.HeadShots)
                        {
                            // Leg shots are best
                            messages.Add(Localization.Translate("Leave 'em legless", string.Empty));
                        }
                        else
                        {
                            // Headshots are best
                            messages.Add(Localization.Translate("Heads will roll", string.Empty));
                        }
                    }
                    else if (RailShooterManager.Singleton.StatisticsManager.HeadShots >= RailShooterManager.Singleton.StatisticsManager.LegsShots)
                    {
                        // Torso shots are best
                        messages.Add(Localization.Translate("Bang bang body shots", string.Empty));
                    }
                    else if (RailShooterManager.Singleton.StatisticsManager.LegsShots >= RailShooterManager.Singleton.StatisticsManager.UpperBodyShots)
                    {
                        // Leg shots are best
                        messages.Add(Localization.Translate("Leave 'em legless", string.Empty));
                    }
                    else
                    {
                        // Torso shots are best
                        messages.Add(Localization.Translate("Bang bang body shots", string.Empty));
                    }
                }
                
                if (PlayerPrefs.GetInt("ZALRITRA_RS_LastCompletedPhase", 0) >= 52)
                {
                    if (RailShooterManager.Singleton.StatisticsManager.GrenadesShot >= RailShooterManager.Singleton.StatisticsManager.GrenadesInTheFace)
                    {
                        if (RailShooterManager.Singleton.StatisticsManager.GrenadesInTheFace >= RailShooterManager.Singleton.StatisticsManager.GrenadesDodged)
                        {
                            // Shot the most grenades
                            messages.Add(Localization.Translate("Shoot da boom boom", string.Empty));
                        }
                        else if (RailShooterManager.Singleton.StatisticsManager.GrenadesDodged >= RailShooterManager.Singleton.StatisticsManager.GrenadesShot)
                        {
                            // Easily dodged
                            messages.Add(Localization.Translate("Sidestep death", string.Empty));
                        }
                        else
                        {
                            // Shot the most grenades
                            messages.Add(Localization.Translate("Shoot da boom boom", string.Empty));
                        }
                    }
                    else if (RailShooterManager.Singleton.StatisticsManager.GrenadesShot >= RailShooterManager.Singleton.StatisticsManager.GrenadesDodged)
                    {
                        // Face of grenade
                        messages.Add(Localization.Translate("Facial explosion", string.Empty));
                    }
                    else if (RailShooterManager.Singleton.StatisticsManager.GrenadesDodged >= RailShooterManager.Singleton.StatisticsManager.GrenadesInTheFace)
                    {
                        // Easily dodged
                        messages.Add(Localization.Translate("Sidestep death", string.Empty));
                    }
                    else
                    {
                        // Face of grenade
                        messages.Add(Localization.Translate("Facial explosion", string.Empty));
                    }
                }
                
                if (RailShooterManager.Singleton.StatisticsManager.CoverPointSwitches > 5 || RailShooterManager.Singleton.StatisticsManager.CoveredTime > 5.0f || RailShooterManager.Singleton.StatisticsManager.DuckCounter > 5)
                {
                    if (RailShooterManager.Singleton.StatisticsManager.CoverPointSwitches >= RailShooterManager.Singleton.StatisticsManager.CoveredTime)
                    {
                        if (RailShooterManager.Singleton.StatisticsManager.CoveredTime >= RailShooterManager.Singleton.StatisticsManager.DuckCounter)
                        {
                            // Switched cover points (but stayed covered or not) the most
                            messages.Add(Localization.Translate("The Fidgeter", string.Empty));
                        }
                        else if (RailShooterManager.Singleton.StatisticsManager.DuckCounter >= RailShooterManager.Singleton.StatisticsManager.CoverPointSwitches)
                        {
                            // Ducked the most, think
                            messages.Add(Localization.Translate("Duck for cover!", string.Empty));
                        }
                        else
                        {
                            // Switched cover points (but stayed covered or not) the most
                            messages.Add(Localization.Translate("The Fidgeter", string.Empty));
                        }
                    }
                    else if (RailShooterManager.Singleton.StatisticsManager.CoverPointSwitches >= RailShooterManager.Singleton.StatisticsManager.DuckCounter)
                    {
                        // Cowered the most (by switching cover points)
                        messages.Add(Localization.Translate("The Cowered", string.Empty));
                    }
                    else if (RailShooterManager.Singleton.StatisticsManager.DuckCounter >= RailShooterManager.Singleton.StatisticsManager.CoveredTime)
                    {
                        // Ducked the most, think
                        messages.Add(Localization.Translate("Duck for cover!", string.Empty));
                    }
                    else
                    {
                        // Cowered the most (by switching cover points)
                        messages.Add(Localization.Translate("The Cowered", string.Empty));
                    }
                }
                
                if (RailShooterManager.Singleton.StatisticsManager.TotalBrokenProps >= 15)
                {
                    // 15 or more broken props
                    messages.Add(Localization.Translate("Trash the place", string.Empty));
                }
                
                if (times.Values[times.Count - 1] == m_tommyStatsInstance)
                {
                    messages.Add(Localization.Translate("Tommy is my gun", string.Empty));
                }
                else if (times.Values[times.Count - 1] == m_pistolStatsInstance)
                {
                    messages.Add(Localization.Translate("Hand guns are handy", string.Empty));
                }
                else if (times.Values[times.Count - 1] == m_rifleStatsInstance)
                {
                    messages.Add(Localization.Translate("Looking down the barrel", string.Empty));
                }
                else if (times.Values[times.Count - 1] == m_shotgunStatsInstance)
                {
                    messages.Add(Localization.Translate("Shotgun shells are bliss", string.Empty));
                }
                
                m_failedMessage.Text = messages[Random.Range(0, messages.Count)];
            }
        }
        else
        {
            m_failedMessage.Text = Localization.Translate("To be continued...", string.Empty);
        }

        // Switch to failed panel
        m_gameMenuPanelManager.BringIn(m_failedPanel);
    }
    
    private void LastCheckPointDelegate(ref POINTER_INFO ptr)
    {
        if (ptr.evt == POINTER_INFO.INPUT_EVENT.TAP)
        {
            m_shakeIndicator.Hide(true);
            SetFireReloadState(true);
            ResetPlayStationPad();
            DisableDuckButton(false);
            Time.timeScale = 1.0f;
            
            int phase = PlayerPrefs.GetInt("ZALRITRA_RS_LastCompletedPhase", 0);
            
            StartCoroutine(LoadNewGame(phase, phase > 0));
        }
    }
    
    private void OptionsSwitchDelegate(ref POINTER_INFO ptr)
    {
        if (ptr.evt == POINTER_INFO.INPUT_EVENT.TAP)
        {
            ScrollOptionsList(Mathf.RoundToInt(1.0f - m_optionsList.ScrollPosition));
            
            if (RailShooterManager.Singleton.SoundEffectsOn)
            {
                m_audioSource.clip = m_swipeSounds[Random.Range(0, m_swipeSounds.Length)];
                m_audioSource.Play();
            }
        }
    }
    
    private void ScrollOptionsList(int index)
    {
        m_optionsList.SetSelectedItem(index);
        
        iTween.ValueTo(
            m_optionsList.gameObject,
            iTween.Hash(
                "from", m_optionsList.ScrollPosition,
                "to", index,
                "time", 0.6f,
                "easetype", iTween.EaseType.easeInOutBounce,
                "onupdate", "UpdateOptionsListScrollPosition",
                "onupdatetarget", gameObject,
                "ignoretimescale", true));
    }
    
    void UpdateOptionsListScrollPosition(float pos)
    {
        m_optionsList.ScrollListTo(pos);
    }
    
    private void SoundEffectsDelegate(ref POINTER_INFO ptr)
    {
        if (ptr.evt == POINTER_INFO.INPUT_EVENT.RELEASE || ptr.evt == POINTER_INFO.INPUT_EVENT.TAP)
        {
            m_soundEffectsSwitch.ToggleState();
            
            if (m_soundEffectsSwitch.StateNum == 1)
            {
                m_audioSource.clip = m_switchSounds[Random.Range(0, m_switchSounds.Length)];
                m_audioSource.Play();
            }
            
            PlayerPrefs.SetInt("ZALRITRA_RS_SoundEffects", m_soundEffectsSwitch.StateNum);
            RailShooterManager.Singleton.UpdateOptionsStates();
        }
        
        ptr.evt = POINTER_INFO.INPUT_EVENT.NO_CHANGE;
    }
    
    private void VoicesDelegate(ref POINTER_INFO ptr)
    {
        if (ptr.evt == POINTER_INFO.INPUT_EVENT.RELEASE || ptr.evt == POINTER_INFO.INPUT_EVENT.TAP)
        {
            m_voicesSwitch.ToggleState();
            
            if (RailShooterManager.Singleton.SoundEffectsOn)
            {
                m_audioSource.clip = m_switchSounds[Random.Range(0, m_switchSounds.Length)];
                m_audioSource.Play();
            }
            
            PlayerPrefs.SetInt("ZALRITRA_RS_Voices", m_voicesSwitch.StateNum);
            RailShooterManager.Singleton.UpdateOptionsStates();
        }
        
        ptr.evt = POINTER_INFO.INPUT_EVENT.NO_CHANGE;
    }
    
    private void MusicDelegate(ref POINTER_INFO ptr)
    {
        if (ptr.evt == POINTER_INFO.INPUT_EVENT.RELEASE || ptr.evt == POINTER_INFO.INPUT_EVENT.TAP)
        {
            m_musicSwitch.ToggleState();
            
            if (RailShooterManager.Singleton.SoundEffectsOn)
            {
                m_audioSource.clip = m_switchSounds[Random.Range(0, m_switchSounds.Length)];
                m_audioSource.Play();
            }
            
            PlayerPrefs.SetInt("ZALRITRA_RS_Music", m_musicSwitch.StateNum);
            RailShooterManager.Singleton.UpdateOptionsStates();
        }
        
        ptr.evt = POINTER_INFO.INPUT_EVENT.NO_CHANGE;
    }
    
    private void VibrateDelegate(ref POINTER_INFO ptr)
    {
        if (ptr.evt == POINTER_INFO.INPUT_EVENT.RELEASE || ptr.evt == POINTER_INFO.INPUT_EVENT.TAP)
        {
            m_vibrateSwitch.ToggleState();
            
            if (RailShooterManager.Singleton.SoundEffectsOn)
            {
                m_audioSource.clip = m_switchSounds[Random.Range(0, m_switchSounds.Length)];
                m_audioSource.Play();
            }
            
            if (m_vibrateSwitch.StateNum == 1)
            {
#if UNITY_ANDROID && !UNITY_EDITOR
                Vibrator.Vibrate(new long[]{ 0L, 100L, 100L, 200L, 100L, 400L, 100L }, false);
#endif
            }
            else
            {
#if UNITY_ANDROID && !UNITY_EDITOR
                Vibrator.StopVibrate();
#endif
            }
            
            PlayerPrefs.SetInt("ZALRITRA_RS_Vibrate", m_vibrateSwitch.StateNum);
            RailShooterManager.Singleton.UpdateOptionsStates();
        }
        
        ptr.evt = POINTER_INFO.INPUT_EVENT.NO_CHANGE;
    }
    
    private void SubtitlesDelegate(ref POINTER_INFO ptr)
    {
        if (ptr.evt == POINTER_INFO.INPUT_EVENT.RELEASE || ptr.evt == POINTER_INFO.INPUT_EVENT.TAP)
        {
            m_subtitlesSwitch.ToggleState();
            
            if (RailShooterManager.Singleton.SoundEffectsOn)
            {
                m_audioSource.clip = m_switchSounds[Random.Range(0, m_switchSounds.Length)];
                m_audioSource.Play();
            }
            
            PlayerPrefs.SetInt("ZALRITRA_RS_Subtitles", m_subtitlesSwitch.StateNum);
            RailShooterManager.Singleton.UpdateOptionsStates();
        }
        
        ptr.evt = POINTER_INFO.INPUT_EVENT.NO_CHANGE;
    }
    
    void SetSlidersAndAxesInvertButtonsAccordingToControlsType()
    {
        switch (RailShooterManager.Singleton.ControlsType)
        {
        case RailShooterManager.Controls.Tilt:
            m_horizontalSensitivitySlider.Value = RailShooterManager.Singleton.TiltSensitivityY;
            m_verticalSensitivitySlider.Value = RailShooterManager.Singleton.TiltSensitivityX;
            m_verticalInvertSwitch.SetToggleState(RailShooterManager.Singleton.TiltInvertX ? 1 : 0);
            m_horizontalInvertSwitch.SetToggleState(RailShooterManager.Singleton.TiltInvertY ? 1 : 0);
            break;
        case RailShooterManager.Controls.Touch:
            m_horizontalSensitivitySlider.Value = RailShooterManager.Singleton.TouchSensitivityY * 2.0f;
            m_verticalSensitivitySlider.Value = RailShooterManager.Singleton.TouchSensitivityX * 2.0f;
            m_verticalInvertSwitch.SetToggleState(RailShooterManager.Singleton.TouchInvertX ? 1 : 0);
            m_horizontalInvertSwitch.SetToggleState(RailShooterManager.Singleton.TouchInvertY ? 1 : 0);
            break;
        case RailShooterManager.Controls.Gyroscope:
            break;
        case RailShooterManager.Controls.DPad:
            m_horizontalSensitivitySlider.Value = RailShooterManager.Singleton.DpadSensitivityY;
            m_verticalSensitivitySlider.Value = RailShooterManager.Singleton.DpadSensitivityX;
            m_verticalInvertSwitch.SetToggleState(RailShooterManager.Singleton.DpadInvertX ? 1 : 0);
            m_horizontalInvertSwitch.SetToggleState(RailShooterManager.Singleton.DpadInvertY ? 1 : 0);
            break;
        case RailShooterManager.Controls.Thumbsticks:
            m_horizontalSensitivitySlider.Value = RailShooterManager.Singleton.ThumbsticksSensitivityY;
            m_verticalSensitivitySlider.Value = RailShooterManager.Singleton.ThumbsticksSensitivityX;
            m_verticalInvertSwitch.SetToggleState(RailShooterManager.Singleton.ThumbsticksInvertX ? 1 : 0);
            m_horizontalInvertSwitch.SetToggleState(RailShooterManager.Singleton.ThumbsticksInvertY ? 1 : 0);
            break;
        default:
            break;
        }
    }
    
    private void HorizontalSensitivityDelegate(ref POINTER_INFO ptr)
    {
        if (ptr.evt == POINTER_INFO.INPUT_EVENT.RELEASE || ptr.evt == POINTER_INFO.INPUT_EVENT.TAP || ptr.evt == POINTER_INFO.INPUT_EVENT.RELEASE_OFF)
        {
            string controlPrefix = string.Empty;
            
            switch (RailShooterManager.Singleton.ControlsType)
            {
            case RailShooterManager.Controls.Tilt:
                controlPrefix = "ZALRITRA_RS_TiltSensitivityY";
                break;
            case RailShooterManager.Controls.Touch:
                controlPrefix = "ZALRITRA_RS_TouchSensitivityY";
                break;
            case RailShooterManager.Controls.Gyroscope:
                controlPrefix = "ZALRITRA_RS_GyroscopeSensitivityY";
                break;
            case RailShooterManager.Controls.DPad:
                controlPrefix = "ZALRITRA_RS_DpadSensitivityY";
                break;
            case RailShooterManager.Controls.Thumbsticks:
                controlPrefix = "ZALRITRA_RS_ThumbsticksSensitivityY";
                break;
            default:
                break;
            }
            
            PlayerPrefs.SetFloat(controlPrefix,
                Mathf.Clamp(m_horizontalSensitivitySlider.Value, 0.01f, 0.99f));
            
            RailShooterManager.Singleton.UpdateOptionsStates();
        }
    }
    
    private void VerticalSensitivityDelegate(ref POINTER_INFO ptr)
    {
        if (ptr.evt == POINTER_INFO.INPUT_EVENT.RELEASE || ptr.evt == POINTER_INFO.INPUT_EVENT.TAP || ptr.evt == POINTER_INFO.INPUT_EVENT.RELEASE_OFF)
        {
            string controlPrefix = string.Empty;
            
            switch (RailShooterManager.Singleton.ControlsType)
            {
            case RailShooterManager.Controls.Tilt:
                controlPrefix = "ZALRITRA_RS_TiltSensitivityX";
                break;
            case RailShooterManager.Controls.Touch:
                controlPrefix = "ZALRITRA_RS_TouchSensitivityX";
                break;
            case RailShooterManager.Controls.Gyroscope:
                controlPrefix = "ZALRITRA_RS_GyroscopeSensitivityX";
                break;
            case RailShooterManager.Controls.DPad:
                controlPrefix = "ZALRITRA_RS_DpadSensitivityX";
                break;
            case RailShooterManager.Controls.Thumbsticks:
                controlPrefix = "ZALRITRA_RS_ThumbsticksSensitivityX";
                break;
            default:
                break;
            }
            
            PlayerPrefs.SetFloat(controlPrefix,
                Mathf.Clamp(m_verticalSensitivitySlider.Value, 0.01f, 0.99f));
                
            RailShooterManager.Singleton.UpdateOptionsStates();
        }
    }
    
    private void HorizontalInvertDelegate(ref POINTER_INFO ptr)
    {
        if (ptr.evt == POINTER_INFO.INPUT_EVENT.RELEASE || ptr.evt == POINTER_INFO.INPUT_EVENT.TAP)
        {
            m_horizontalInvertSwitch.ToggleState();
            
            if (RailShooterManager.Singleton.SoundEffectsOn)
            {
                m_audioSource.clip = m_switchSounds[Random.Range(0, m_switchSounds.Length)];
                m_audioSource.Play();
            }
            
            string controlPrefix = string.Empty;
            
            switch (RailShooterManager.Singleton.ControlsType)
            {
            case RailShooterManager.Controls.Tilt:
                controlPrefix = "ZALRITRA_RS_TiltInvertY";
                break;
            case RailShooterManager.Controls.Touch:
                controlPrefix = "ZALRITRA_RS_TouchInvertY";
                break;
            case RailShooterManager.Controls.Gyroscope:
                controlPrefix = "ZALRITRA_RS_GyroscopeInvertY";
                break;
            case RailShooterManager.Controls.DPad:
                controlPrefix = "ZALRITRA_RS_DpadInvertY";
                break;
            case RailShooterManager.Controls.Thumbsticks:
                controlPrefix = "ZALRITRA_RS_ThumbsticksInvertY";
                break;
            default:
                break;
            }
            
            PlayerPrefs.SetInt(controlPrefix, m_horizontalInvertSwitch.StateNum);
            
            RailShooterManager.Singleton.UpdateOptionsStates();
        }
        
        ptr.evt = POINTER_INFO.INPUT_EVENT.NO_CHANGE;
    }
    
    private void VerticalInvertDelegate(ref POINTER_INFO ptr)
    {
        if (ptr.evt == POINTER_INFO.INPUT_EVENT.RELEASE || ptr.evt == POINTER_INFO.INPUT_EVENT.TAP)
        {
            m_verticalInvertSwitch.ToggleState();
            
            if (RailShooterManager.Singleton.SoundEffectsOn)
            {
                m_audioSource.clip = m_switchSounds[Random.Range(0, m_switchSounds.Length)];
                m_audioSource.Play();
            }
            
            string controlPrefix = string.Empty;
            
            switch (RailShooterManager.Singleton.ControlsType)
            {
            case RailShooterManager.Controls.Tilt:
                controlPrefix = "ZALRITRA_RS_TiltInvertX";
                break;
            case RailShooterManager.Controls.Touch:
                controlPrefix = "ZALRITRA_RS_TouchInvertX";
                break;
            case RailShooterManager.Controls.Gyroscope:
                controlPrefix = "ZALRITRA_RS_GyroscopeInvertX";
                break;
            case RailShooterManager.Controls.DPad:
                controlPrefix = "ZALRITRA_RS_DpadInvertX";
                break;
            case RailShooterManager.Controls.Thumbsticks:
                controlPrefix = "ZALRITRA_RS_ThumbsticksInvertX";
                break;
            default:
                break;
            }
            
            PlayerPrefs.SetInt(controlPrefix, m_verticalInvertSwitch.StateNum);
            
            RailShooterManager.Singleton.UpdateOptionsStates();
        }
        
        ptr.evt = POINTER_INFO.INPUT_EVENT.NO_CHANGE;
    }
    
    private void LanguagesListDelegate(ref POINTER_INFO ptr)
    {
        ptr.evt = POINTER_INFO.INPUT_EVENT.NO_CHANGE;
    }
    
    private void PreviousLanguageDelegate(ref POINTER_INFO ptr)
    {
        if (ptr.evt == POINTER_INFO.INPUT_EVENT.RELEASE)
        {
            ptr.evt = POINTER_INFO.INPUT_EVENT.TAP;
        }
        
        if (ptr.evt == POINTER_INFO.INPUT_EVENT.TAP)
        {
            ScrollLanguageList(-1);
        }
    }
    
    private void NextLanguageDelegate(ref POINTER_INFO ptr)
    {
        if (ptr.evt == POINTER_INFO.INPUT_EVENT.RELEASE)
        {
            ptr.evt = POINTER_INFO.INPUT_EVENT.TAP;
        }
        
        if (ptr.evt == POINTER_INFO.INPUT_EVENT.TAP)
        {
            ScrollLanguageList(1);
        }
    }
    
    void ScrollLanguageList(int direction)
    {
        direction = direction > 0 ? 1 : -1;
        
        int index = m_languagesList.SelectedItem != null ? m_languagesList.SelectedItem.Index : 0;
        
        int targetIndex = index + direction;
        
        if (targetIndex < 0)
        {
            targetIndex = m_languagesList.Count - 1;
        }
        else if (targetIndex >= m_languagesList.Count)
        {
            targetIndex = 0;
        }
        
        if (targetIndex != index)
        {
            m_languagesList.SetSelectedItem(targetIndex);

            iTween.ValueTo(
                m_languagesList.gameObject,
                iTween.Hash(
                    "from", m_languagesList.ScrollPosition,
                    "to", targetIndex / (float)(m_languagesList.Count - 1),
                    "time", 0.6f,
                    "easetype", iTween.EaseType.easeInOutBounce,
                    "onupdate", "UpdateLanguageListScrollPosition",
                    "onupdatetarget", gameObject,
                    "oncomplete", "FinishUpdateLanguageList",
                    "oncompletetarget", gameObject,
                    "ignoretimescale", true));
            
            if (RailShooterManager.Singleton.SoundEffectsOn)
            {
                m_audioSource.clip = m_swipeSounds[Random.Range(0, m_swipeSounds.Length)];
                m_audioSource.Play();
            }
        }
    }
 
    void UpdateLanguageListScrollPosition(float pos)
    {
        m_languagesList.ScrollListTo(pos);
    }
    
    void FinishUpdateLanguageList()
    {
        int index = m_languagesList.SelectedItem != null ? m_languagesList.SelectedItem.Index : 0;
        
        List<CultureInfo> langs = Localization.GetAvailableLanguages(true);
        
        string locale = string.Empty;
        
        if (index < langs.Count)
        {
            locale = langs[index].Name;
            
            PlayerPrefs.SetString("ZALRITRA_RS_Language", locale);
            Localization.SetCurrentLanguage(locale);
        }
    }
    
    private void PreviousControlsDelegate(ref POINTER_INFO ptr)
    {
        if (ptr.evt == POINTER_INFO.INPUT_EVENT.RELEASE)
        {
            ptr.evt = POINTER_INFO.INPUT_EVENT.TAP;
        }
        
        if (ptr.evt == POINTER_INFO.INPUT_EVENT.TAP)
        {
            ScrollControlsList(-1);
        }
    }
    
    private void NextControlsDelegate(ref POINTER_INFO ptr)
    {
        if (ptr.evt == POINTER_INFO.INPUT_EVENT.RELEASE)
        {
            ptr.evt = POINTER_INFO.INPUT_EVENT.TAP;
        }
        
        if (ptr.evt == POINTER_INFO.INPUT_EVENT.TAP)
        {
            ScrollControlsList(1);
        }
    }
    
    void ScrollControlsList(int direction)
    {
        direction = direction > 0 ? 1 : -1;
        
        int index = m_controlsList.SelectedItem != null ? m_controlsList.SelectedItem.Index : 0;
        
        int targetIndex = index + direction;
        
        if (targetIndex < 0)
        {
            targetIndex = m_controlsList.Count - 1;
        }
        else if (targetIndex >= m_controlsList.Count)
        {
            targetIndex = 0;
        }
        
        if (targetIndex != index)
        {
            m_controlsList.SetSelectedItem(targetIndex);
            
            PlayerPrefs.SetInt("ZALRITRA_RS_Controls", m_controlsList.SelectedItem.Index);
                
            RailShooterManager.Singleton.UpdateOptionsStates();
            SetSlidersAndAxesInvertButtonsAccordingToControlsType();

            iTween.ValueTo(
                m_controlsList.gameObject,
                iTween.Hash(
                    "from", m_controlsList.ScrollPosition,
                    "to", targetIndex / (float)(m_controlsList.Count - 1),
                    "time", 0.6f,
                    "easetype", iTween.EaseType.easeInOutBounce,
                    "onupdate", "UpdateControlsListScrollPosition",
                    "onupdatetarget", gameObject,
                    "ignoretimescale", true));
            
            if (RailShooterManager.Singleton.SoundEffectsOn)
            {
                m_audioSource.clip = m_swipeSounds[Random.Range(0, m_swipeSounds.Length)];
                m_audioSource.Play();
            }
        }
    }
    
    void UpdateControlsListScrollPosition(float pos)
    {
        m_controlsList.ScrollListTo(pos);
    }
    
    public void SetCurrentDuckType(CoverPoint.CoverType type)
    {
        UIButton newDuckButton = null;
        
        switch (type)
        {
            case CoverPoint.CoverType.Crouching:
                newDuckButton = m_duckCrouchingButton;
                break;
            case CoverPoint.CoverType.StandingUpLeft:
                newDuckButton = m_duckStandingLeftButton;
                break;
            case CoverPoint.CoverType.StandingUpRight:
                newDuckButton = m_duckStandingRightButton;
                break;
            case CoverPoint.CoverType.Undefined:
            case CoverPoint.CoverType.None:
                newDuckButton = null;
                break;
        }
        
        if (newDuckButton != null)
        {
            if (m_duckButton != null && m_duckButton != newDuckButton)
            {
                newDuckButton.controlIsEnabled = m_duckButton.controlIsEnabled;
                newDuckButton.SetColor(m_duckButton.color);
                newDuckButton.SetControlState(m_duckButton.controlState);
                newDuckButton.transform.position = m_duckButton.transform.position;
                
                DisableDuckButton(false);
            }
        }
        else
        {
            DisableDuckButton(true);
        }
        
        m_duckButton = newDuckButton;
        RailShooterManager.Singleton.DuckButton = m_duckButton;
        
        if (m_duckButtonEnabled)
        {
            EnableDuckButton();
        }
    }
    
    public void SetCurrentWeapon(GenericWeapon.WeaponType weapon, int currentClipAmmo, int magazinesLeft)
    {
        // Hide old weapon UI
        if (m_currentWeaponType != weapon ||
            m_currentAmmoCount != currentClipAmmo ||
            m_currentMagazineCount != magazinesLeft)
        {
            m_currentWeaponType = weapon;
            m_currentAmmoCount = currentClipAmmo;
            m_currentMagazineCount = magazinesLeft;
        
            m_tommyGun.Hide(true);
            
            if (m_currentWeapon != null)
            {
                m_currentWeapon.Hide(true);
            }
            
            if (m_currentBullets != null)
            {
                foreach (UIButton b in m_currentBullets)
                {
                    b.Hide(true);
                }
            }
            
            if (m_currentMagazines != null)
            {
                foreach (UIButton m in m_currentMagazines)
                {
                    m.Hide(true);
                }
            }
            
            switch (weapon)
            {
                case GenericWeapon.WeaponType.Pistol:
                    m_currentBullets = m_pistolBullets;
                    m_currentMagazines = m_pistolMagazines;
                    m_currentWeapon = m_pistol;
                    break;
                case GenericWeapon.WeaponType.Rifle:
                    m_currentBullets = m_rifleBullets;
                    m_currentMagazines = m_rifleMagazines;
                    m_currentWeapon = m_rifle;
                    break;
                case GenericWeapon.WeaponType.Shotgun:
                    m_currentBullets = m_shotgunBullets;
                    m_currentMagazines = m_shotgunMagazines;
                    m_currentWeapon = m_shotgun;
                    break;
                case GenericWeapon.WeaponType.TommyGun:
                    m_currentBullets = m_tommyGunBullets;
                    m_currentMagazines = m_tommyGunMagazines;
                    m_currentWeapon = m_tommyGun;
                    break;
                case GenericWeapon.WeaponType.RifleGrenade:
                    m_currentBullets = m_rifleBullets;
                    m_currentMagazines = m_rifleMagazines;
                    m_currentWeapon = m_rifle;
                    break;
                default:
                    m_currentBullets = null;
                    m_currentWeapon = null;
                    break;
            }
            
            if (m_currentWeapon != null)
            {
                // Show new weapon UI
                m_currentWeapon.Hide(false);
                m_currentWeapon.controlIsEnabled = true;
                m_currentWeapon.SetColor(m_activeColor);
            }
            
            if (m_currentBullets != null)
            {
                for (int i = 0; i < m_currentBullets.Count; ++i)
                {
                    m_currentBullets[i].Hide(i >= currentClipAmmo);
                }
            }
            
            if (m_currentMagazines != null)
            {
                for (int i = 0; i < m_currentMagazines.Count; ++i)
                {
                    m_currentMagazines[i].Hide(i >= magazinesLeft);
                }
            }
            
            m_plusSign.Hide(magazinesLeft <= m_currentMagazines.Count);
        }
    }
    
    public void TakeOutOneBullet()
    {
        m_currentAmmoCount -= 1;
        
        if (m_currentAmmoCount >= 0 && m_currentAmmoCount < m_currentBullets.Count)
        {
            m_currentBullets[m_currentAmmoCount].Hide(true);
        }
    }
    
    public void SetAmmoCount(int ammo, int magazines)
    {
        m_currentAmmoCount = ammo;
        m_currentMagazineCount = magazines;
        
        if (m_currentBullets != null)
        {
            for (int i = 0; i < m_currentBullets.Count; ++i)
            {
                m_currentBullets[i].Hide(i >= ammo);
            }
        }
        
        if (m_currentMagazines != null)
        {
            for (int i = 0; i < m_currentMagazines.Count; ++i)
            {
                m_currentMagazines[i].Hide(i >= m_currentMagazineCount);
            }
        }
        
        m_plusSign.Hide(magazines <= m_currentMagazines.Count);
    }
    
    public void ShowCrosshair(bool active, bool rifle = false, bool hoverAmmo = false)
    {
        if (hoverAmmo)
        {
            m_crosshair.SetControlState(UIButton.CONTROL_STATE.OVER);
            m_crosshair.Hide(RailShooterManager.Singleton.IsInTutorialMode); // not in face shake tutorial
        }
        else if (rifle)
        {
            if (active)
            {
                m_crosshair.controlIsEnabled = false;
            }
            
            m_crosshair.Hide(!active || RailShooterManager.Singleton.IsInTutorialMode);
            
        }
        else
        {
            m_crosshair.SetControlState(active ? UIButton.CONTROL_STATE.ACTIVE : UIButton.CONTROL_STATE.NORMAL);
            m_crosshair.Hide(RailShooterManager.Singleton.IsInTutorialMode);
        }
    }
    
    public void HideCrosshair()
    {
        m_crosshair.Hide(true);
    }
    
    public void SetDamage(float percentage, bool animated = false)
    {
        m_tintColor.a = percentage * 0.4f;
        
        if (animated)
        {
            iTween.ColorTo(m_redTintRenderer.gameObject, iTween.Hash(
            "a", percentage * 0.4f,
            "time", 0.2f));
        }
        else
        {
            m_redTintRenderer.material.color = m_tintColor;
        }
    }
    
    public void BloodSplatter ()
    {
        m_splatterIndex = (m_splatterIndex + 1) % m_splatters.Length;
        m_splatters[m_splatterIndex].Hide(false);
        
        m_splatters[m_splatterIndex].transform.localPosition = new Vector3(Random.Range(-14.0f,14.0f), Random.Range(-8.0f,8.0f), 0.0f);
        m_splatters[m_splatterIndex].transform.RotateAround(Vector3.forward, Random.Range(0.0f, 360.0f));
        m_splatters[m_splatterIndex].transform.localScale = Vector3.one * Random.Range(0.8f,1.2f);
        
        iTween.Stop(m_splatters[m_splatterIndex].gameObject);
        iTween.ValueTo(gameObject, iTween.Hash("name", "splat", "from", 0.0f, "to", 0.7f, "time", 0.2f, "onupdate", "SplatUpdate" + m_splatterIndex));
        iTween.ValueTo(gameObject, iTween.Hash("name", "splat", "from", 0.7f, "to", 0.0f, "time", 0.6f, "delay", 0.2f, "onupdate", "SplatUpdate" + m_splatterIndex, "oncomplete", "DisableSplat", "oncompleteparams", m_splatterIndex));
    }
    
    public void SplatUpdate0(float alpha)
    {
        m_damageBaseColour.a = alpha;
        m_splatters[0].SetColor(m_damageBaseColour);
    }
    
    public void SplatUpdate1(float alpha)
    {
        m_damageBaseColour.a = alpha;
        m_splatters[1].SetColor(m_damageBaseColour);
    }
    
    public void SplatUpdate2(float alpha)
    {
        m_damageBaseColour.a = alpha;
        m_splatters[2].SetColor(m_damageBaseColour);
    }
    
    public void SplatUpdate3(float alpha)
    {
        m_damageBaseColour.a = alpha;
        m_splatters[3].SetColor(m_damageBaseColour);
    }
    
    public void DisableSplat(int i)
    {
        m_splatters[i].Hide(true);
    }
    
    public void SetFrameMode(bool mainMenu)
    {
        Vector3 topFramePos = m_topFrameBorder.transform.localPosition;
        
        if (mainMenu)
        {
            topFramePos.y = m_frameTopMainMenuModeY;
            
            m_frameParent.SetActiveRecursively(false);
            
            m_topFrameBorder.gameObject.SetActiveRecursively(true);
            m_bottomFrameBorder.gameObject.SetActiveRecursively(true);
        }
        else
        {
            topFramePos.y = m_frameTopRegularModeY;
            
            m_frameParent.SetActiveRecursively(true);
        }
        
        m_topFrameBorder.transform.localPosition = topFramePos;
    }
    
    public void RefreshUI()
    {
        if(RailShooterManager.Singleton.Player != null)
        {
            SetFireReloadState(!RailShooterManager.Singleton.Player.IsDucking);
            
            GenericWeapon weapon = RailShooterManager.Singleton.Player.CurrentWeapon;

            if (weapon != null)
            {
                SetCurrentWeapon(weapon.m_weaponType, weapon.BulletsInCurrentClip, Mathf.CeilToInt(weapon.BulletsLeft / (float)weapon.m_bulletsPerClip));
            }
            
            CoverPoint point = RailShooterManager.Singleton.Player.CurrentCoverPoint;
            
            if (point != null)
            {
                SetCurrentDuckType(point.m_coverType);
                EnableDuckButton();
            }
            else
            {
                DisableDuckButton(false);
            }
        }
    }
    
    public void PlayShakeIndicator()
    {
        m_shakeIndicator.Hide(false);
        m_shakeIndicator.SetControlState(UIButton.CONTROL_STATE.NORMAL);
        iTween.RotateTo(m_shakeIndicator.gameObject, iTween.Hash("x", 30.0f, "time", 0.1f, "easetype", iTween.EaseType.easeInOutSine, "looptype", iTween.LoopType.pingPong));
    }
    
    public void StopShakeIndicator(bool shakenSuccessfully, float disableDelay = 0.7f)
    {
        if (shakenSuccessfully)
        {
            m_shakeIndicator.SetControlState(UIButton.CONTROL_STATE.ACTIVE);
        }
        
        iTween.RotateTo(m_shakeIndicator.gameObject, iTween.Hash("x", 0.0f, "time", 0.5f, "easetype", iTween.EaseType.easeOutQuad));
        
        Invoke("DisableShakeIndicator", disableDelay);
    }
    
    public void DisableShakeIndicator()
    {
        m_shakeIndicator.SetControlState(UIButton.CONTROL_STATE.DISABLED);
        RailShooterManager.Singleton.GuiManager.m_shakeIndicator.Hide(true);
    }
    
    public void StartAnimateUIElement(GameObject element, float scale, float cycleLength, iTween.EaseType animType, iTween.LoopType looptype)
    {
        iTween.ScaleBy(element, iTween.Hash("amount", new Vector3(scale, scale, 1.0f), "time", cycleLength, "easetype", animType, "looptype", looptype, "ignoretimescale", true));
    }
    
    public void StopAnimateUIElement(GameObject element)
    {
        iTween.Stop(element);
        iTween.ScaleTo(element, iTween.Hash("scale", Vector3.one, "time", 0.25f, "easetype", iTween.EaseType.easeOutQuad, "ignoretimescale", true));
    }
    
    bool m_displayOnScreenGUI = true;
    public void SetOnScreenGUI(bool enabled)
    {
        Debug.Log("SetOnScreenGUI " + enabled);
        
        if (enabled != m_displayOnScreenGUI)
        {
            if (m_currentPanel != m_inGamePanel)
            {
                UnhighlightCurrentItem(0.0f);
                
                if (!enabled)
                {
                    m_currentHighlightedItemIndex = 0;
                    SetCurrentHighlightedItem();
                    HighlightCurrentItem(0.25f);
                }
            }
            
            if (enabled)
            {
                UnhighlightCurrentItem(0.0f);
            }

            m_displayOnScreenGUI = enabled;
            
            Hashtable hash = iTween.Hash("x", 0.0f, "time", 0.3f, "easetype", iTween.EaseType.easeInOutCubic, "ignoretimescale", true);
            
            if (m_displayOnScreenGUI)
            {
                hash["x"] = m_duckX;
                iTween.MoveTo(m_duckButtonsParent.gameObject, hash);
                
                if (m_fireButtonEnabled)
                {
                    hash["x"] = m_fireX;
                    iTween.MoveTo(m_fireReloadButton.gameObject, hash);
                }
                
                if (RailShooterManager.Singleton.XperiaInput.IsXperiaPlay &&
                        RailShooterManager.Singleton.IsInTutorialMode && !m_isInPauseMode)
                {
                    hash.Remove("x");
                    hash.Add("y", m_playStationPadY + m_buttonOffset);
                    iTween.MoveTo(m_playstationPad, hash);
                }
            }
            else
            {                
                hash["x"] = m_duckX - m_buttonOffset;
                iTween.MoveTo(m_duckButtonsParent.gameObject, hash);
                
                hash["x"] = m_fireX + m_buttonOffset;
                iTween.MoveTo(m_fireReloadButton.gameObject, hash);
                
                if (RailShooterManager.Singleton.XperiaInput.IsXperiaPlay &&
                        RailShooterManager.Singleton.IsInTutorialMode && !m_isInPauseMode)
                {
                    hash.Remove("x");
                    hash.Add("y", 0.0f);
                    iTween.MoveTo(m_playstationPad, hash);
                }
            }
        }
    }
    
    public void DisableDuckButton(bool withAnimation)
    {
        m_duckButtonEnabled = false;
        
        if (m_duckButton != null && m_duckButton.controlIsEnabled)
        {
            m_duckButton.SetColor(m_disabledColor);
            m_duckButton.controlIsEnabled = false;
        
            if (withAnimation)
            {
                iTween.MoveTo(m_duckButton.gameObject,
                    iTween.Hash("x", 0.0f, "time", 0.3f, "easetype", iTween.EaseType.easeInOutCubic, "ignoretimescale", true, "islocal", true));
            }
            else
            {
                m_duckButton.transform.localPosition = Vector3.zero;
            }
        }
    }
    
    public void EnableDuckButton()
    {
        m_duckButtonEnabled = true;
        
        if (m_duckButton != null && !m_duckButton.controlIsEnabled)
        {
            m_duckButton.controlIsEnabled = true;
            m_duckButton.SetColor(m_normalColor);
            iTween.MoveTo(m_duckButton.gameObject,
                    iTween.Hash("x", m_buttonOffset, "time", 0.3f, "easetype", iTween.EaseType.easeInOutCubic, "ignoretimescale", true, "islocal", true));
        }
    }
    
    public void DisableFireButton(bool withAnimation)
    {
        m_fireButtonEnabled = false;
        
        if (withAnimation)
        {
            iTween.MoveTo(m_fireReloadButton.gameObject,
                iTween.Hash("x", m_fireX + m_buttonOffset, "time", 0.3f, "easetype", iTween.EaseType.easeInOutCubic, "ignoretimescale", true, "islocal", false));
        }
        else
        {
            Vector3 pos = m_fireReloadButton.transform.position;
            pos.x = m_fireX + m_buttonOffset;
            m_fireReloadButton.transform.position = pos;
        }
    }
    
    public void EnableFireButton()
    {
        m_fireButtonEnabled = true;
        
        if (m_displayOnScreenGUI)
        {
            if (m_fireReloadButton.transform.position.x != m_fireX)
            {
                iTween.MoveTo(m_fireReloadButton.gameObject,
                    iTween.Hash("x", m_fireX, "time", 0.3f, "easetype", iTween.EaseType.easeInOutCubic, "ignoretimescale", true, "islocal", false));
            }
        }
    }
    
    public void ShowPlaystationPad ()
    {
        if (RailShooterManager.Singleton.XperiaInput.IsXperiaPlay)
        {
            iTween.MoveTo(m_playstationPad, iTween.Hash("y", 0.0f, "time", 0.3f, "easetype", iTween.EaseType.easeInOutCubic, "ignoretimescale", true));
        }
    }
    
    public void HidePlayStationPad ()
    {
        if (RailShooterManager.Singleton.XperiaInput.IsXperiaPlay)
        {
            iTween.MoveTo(m_playstationPad, iTween.Hash("y",
                m_playStationPadY + m_buttonOffset, "time", 0.3f, "easetype", iTween.EaseType.easeInOutCubic, "ignoretimescale", true));
        }
    }
    
    public void ResetPlayStationPad()
    {
        if (RailShooterManager.Singleton.XperiaInput.IsXperiaPlay)
        {
            m_playStationLeftArrow.SetActiveRecursively(false);
            m_playStationRightArrow.SetActiveRecursively(false);
            m_playStationUpArrow.SetActiveRecursively(false);
            m_playStationDownArrow.SetActiveRecursively(false);
            m_playStationCircle.SetActiveRecursively(false);
            m_playStationSquare.SetActiveRecursively(false);
            m_playStationCross.SetActiveRecursively(false);
            m_playStationRightShoulder.SetActiveRecursively(false);
            m_playStationLeftShoulder.SetActiveRecursively(false);
        }
    }
    
    public void BrowseMenu(XperiaInput.Direction direction, float time)
    {
        int indexDir = direction == XperiaInput.Direction.Down ? 1 :
            (direction == XperiaInput.Direction.Up ? -1 : 0);

        GameObject[] menuItems = null;
        
        if (m_currentPanel == m_mainMenuPanel)
        {
            if (direction == XperiaInput.Direction.Left)
            {
                TapEvent(m_mainMenuSwipeLeftButton);
            }
            else if (direction == XperiaInput.Direction.Right)
            {
                TapEvent(m_mainMenuSwipeRightButton);
            }
            
            menuItems = m_mainMenuItems;
        }
        else if (m_currentPanel == m_quitConfirmPanel)
        {
            if (direction == XperiaInput.Direction.Left)
            {
                indexDir = -1;
            }
            else if (direction == XperiaInput.Direction.Right)
            {
                indexDir = 1;
            }
            
            menuItems = m_quitConfirmMenuItems;
        }
        else if (m_currentPanel == m_questionPanel)
        {
            if ((direction == XperiaInput.Direction.Left || direction == XperiaInput.Direction.Right) &&
                m_currentHighlightedItemIndex < 2)
            {
                m_currentHighlightedItemIndex = Mathf.Abs(m_currentHighlightedItemIndex - 1);
            }
            else if (direction == XperiaInput.Direction.Down)
            {
                m_currentHighlightedItemIndex = m_currentHighlightedItemIndex == 2 ? 0 : 2;
            }
            else if (direction == XperiaInput.Direction.Up)
            {
                m_currentHighlightedItemIndex = m_currentHighlightedItemIndex == 2 ? 1 : 2;
            }
            
            UnhighlightCurrentItem(time);
            m_currentHighlightedItem = m_questionMenuItems[m_currentHighlightedItemIndex];
            HighlightCurrentItem(time);
        }
        else if (m_currentPanel == m_optionsMenuPanel)
        {
            menuItems = m_audioSubPanelSelected ? m_audioOptionsMenuItems : m_controlsOptionMenuItems;

            if (direction == XperiaInput.Direction.Left)
            {
                if (m_currentHighlightedItemIndex == 0)
                {
                    TapEvent(m_optionsLeftButton);
                }
                else if (m_audioSubPanelSelected && m_currentHighlightedItemIndex == 5)
                {
                    TapEvent(m_previousLanguageButton);
                }
                else if (!m_audioSubPanelSelected && m_currentHighlightedItemIndex == 1)
                {
                    TapEvent(m_previousControlsButton);
                }
                else if (m_currentHighlightedItem.GetComponent<UIStateToggleBtn>() != null) // switches
                {
                    if (m_currentHighlightedItem.GetComponent<UIStateToggleBtn>().StateNum == 1)
                    {
                        TapEvent(m_currentHighlightedItem.GetComponent<UIStateToggleBtn>());
                    }
                }
                else if (m_currentHighlightedItem.GetComponent<UISlider>() != null) // sliders
                {
                    UISlider slider = m_currentHighlightedItem.GetComponent<UISlider>();
                    
                    if (slider.Value >= 0.06f)
                    {
                        slider.Value -= 0.05f;
                        
                        m_tapEvent.evt = POINTER_INFO.INPUT_EVENT.TAP;
                        
                        if (slider.gameObject.name.Contains("Vertical"))
                        {
                            VerticalSensitivityDelegate(ref m_tapEvent);
                        }
                        else
                        {
                            HorizontalSensitivityDelegate(ref m_tapEvent);
                        }
                    }
                }
            }
            else if (direction == XperiaInput.Direction.Right)
            {
                if (m_currentHighlightedItemIndex == 0)
                {
                    TapEvent(m_optionsRightButton);
                }
                else if (m_audioSubPanelSelected && m_currentHighlightedItemIndex == 5)
                {
                    TapEvent(m_nextLanguageButton);
                }
                else if (!m_audioSubPanelSelected && m_currentHighlightedItemIndex == 1)
                {
                    TapEvent(m_nextControlsButton);
                }
                else if (m_currentHighlightedItem.GetComponent<UIStateToggleBtn>() != null) // switches
                {
                    if (m_currentHighlightedItem.GetComponent<UIStateToggleBtn>().StateNum == 0)
                    {
                        TapEvent(m_currentHighlightedItem.GetComponent<UIStateToggleBtn>());
                    }
                }
                else if (m_currentHighlightedItem.GetComponent<UISlider>() != null) // sliders
                {
                    UISlider slider = m_currentHighlightedItem.GetComponent<UISlider>();
                    
                    if (slider.Value <= 0.94f)
                    {
                        slider.Value += 0.05f;
                        
                        m_tapEvent.evt = POINTER_INFO.INPUT_EVENT.TAP;
                        
                        if (slider.gameObject.name.Contains("Vertical"))
                        {
                            VerticalSensitivityDelegate(ref m_tapEvent);
                        }
                        else
                        {
                            HorizontalSensitivityDelegate(ref m_tapEvent);
                        }
                    }
                }
            }
        }
        else if (m_currentPanel == m_creditsPanel)
        {
            menuItems = m_creditsMenuItems;
        }
        else if (m_currentPanel == m_failedMenuPanel)
        {
            menuItems = m_failedMenuItems;
        }
        else if (m_currentPanel == m_pauseMenuPanel)
        {
            menuItems = m_pauseMenuItems;
        }
        else if (m_currentPanel == m_chaptersPanel)
        {
            menuItems = m_chaptersMenuItems;
        }
        
        if (menuItems != null && menuItems.Length > 1)
        {
            m_currentHighlightedItemIndex += indexDir;
            
            if (m_currentHighlightedItemIndex >= menuItems.Length)
            {
                m_currentHighlightedItemIndex = 0;
            }
            else if (m_currentHighlightedItemIndex < 0)
            {
                m_currentHighlightedItemIndex = menuItems.Length - 1;
            }
            
            UnhighlightCurrentItem(time);
            m_currentHighlightedItem = menuItems[m_currentHighlightedItemIndex];
            HighlightCurrentItem(time);
        }
    }
    
    void SetCurrentHighlightedItem()
    {
        GameObject[] menuItems = null;
        
        if (m_currentPanel == m_mainMenuPanel)
        {
            menuItems = m_mainMenuItems;
        }
        else if (m_currentPanel == m_questionPanel)
        {
            menuItems = m_questionMenuItems;
        }
        else if (m_currentPanel == m_quitConfirmPanel)
        {
            menuItems = m_quitConfirmMenuItems;
        }
        else if (m_currentPanel == m_creditsPanel)
        {
            menuItems = m_creditsMenuItems;
        }
        else if (m_currentPanel == m_optionsMenuPanel)
        {
            menuItems = m_audioSubPanelSelected ? m_audioOptionsMenuItems : m_controlsOptionMenuItems;
        }
        else if (m_currentPanel == m_failedMenuPanel)
        {
            menuItems = m_failedMenuItems;
        }
        else if (m_currentPanel == m_pauseMenuPanel)
        {
            menuItems = m_pauseMenuItems;
        }
        else if (m_currentPanel == m_chaptersPanel)
        {
            menuItems = m_chaptersMenuItems;
        }
        
        if (menuItems != null &&
            m_currentHighlightedItemIndex >= 0 &&
            m_currentHighlightedItemIndex < menuItems.Length)
        {
            m_currentHighlightedItem = menuItems[m_currentHighlightedItemIndex];
        }
    }
    
    void HighlightCurrentItem (float time)
    {
        if (m_currentHighlightedItem != null)
        {
            var options = iTween.Hash(
                "scale", new Vector3(1.15f, 1.15f, 1.0f), 
                "time", 0.2f,
                "easetype", iTween.EaseType.easeOutCirc,
                "looptype", iTween.LoopType.pingPong,
                "ignoretimescale", true);
            
            // Swipe buttons contains two child buttons which must be highlighted independently
            if (m_currentHighlightedItem.name.StartsWith("SwipeButtons"))
            {
                iTween.Stop(m_currentHighlightedItem.transform.GetChild(0).gameObject);
                iTween.Stop(m_currentHighlightedItem.transform.GetChild(1).gameObject);
                
                m_currentHighlightedItem.transform.GetChild(0).localScale = Vector3.one;
                m_currentHighlightedItem.transform.GetChild(1).localScale = Vector3.one;
                
                iTween.ScaleTo(m_currentHighlightedItem.transform.GetChild(0).gameObject, options);
                iTween.ScaleTo(m_currentHighlightedItem.transform.GetChild(1).gameObject, options);
            }
            else
            {
                iTween.Stop(m_currentHighlightedItem.transform.gameObject);
                
                m_currentHighlightedItem.transform.localScale = Vector3.one;
                
                iTween.ScaleTo(m_currentHighlightedItem, options);
            }
        }
    }
    
    void UnhighlightCurrentItem (float time)
    {
        if (m_currentHighlightedItem != null)
        {
            var options = iTween.Hash(
                "scale", Vector3.one,
                "time", time,
                "easetype", iTween.EaseType.easeOutCubic,
                "ignoretimescale", true);
            
            // Swipe buttons contains two child buttons which must be highlighted independently
            if (m_currentHighlightedItem.name.StartsWith("SwipeButtons"))
            {
                iTween.ScaleTo(m_currentHighlightedItem.transform.GetChild(0).gameObject, options);
                iTween.ScaleTo(m_currentHighlightedItem.transform.GetChild(1).gameObject, options);
            }
            else
            {
                iTween.ScaleTo(m_currentHighlightedItem, options);
            }
        }
    }
    
    public void AcceptCurrentItem()
    {
        if (m_currentHighlightedItem != null)
        {
            if (m_currentHighlightedItem.GetComponent(typeof(UIButton)) || m_currentHighlightedItem.GetComponent<UIStateToggleBtn>())
            {
                TapEvent(m_currentHighlightedItem.GetComponent(typeof(IUIObject)) as IUIObject);
            }
            else if (m_currentHighlightedItem.name.StartsWith("SwipeButtons"))
            {
                if (m_currentPanel == m_mainMenuPanel && m_mainMenuSwipeList.SelectedItem != null)
                {
                    TapEvent(m_mainMenuSwipeList.SelectedItem);
                }
                else if (m_currentPanel == m_optionsMenuPanel && m_currentHighlightedItemIndex == 0)
                {
                    TapEvent(m_optionsList.GetItem(m_audioSubPanelSelected ? 0 : 1));
                }
            }
        }
    }
    
    public void MenuButtonInput()
    {
        if (m_currentPanel == m_inGamePanel)
        {
            TapEvent(m_pauseButton);
        }
    }
    
    public void BackButtonInput()
    {
        if (m_currentPanel == m_creditsPanel && !m_endCreditsMode)
        {
            TapEvent(m_creditsBackButton);
        }
        else if (m_currentPanel == m_optionsMenuPanel)
        {
            TapEvent(m_optionsBackButton);
        }
        else if (m_currentPanel == m_pauseMenuPanel)
        {
            TapEvent(m_resumeGameButton);
        }
        else if (m_currentPanel == m_questionPanel)
        {
            TapEvent(m_questionBackButton);
        }
        else if (m_currentPanel == m_quitConfirmPanel)
        {
            TapEvent(m_quitCancelButton);
        }
    }
    
    public void PauseButtonInput()
    {
        if (m_currentPanel == m_inGamePanel)
        {
            TapEvent(m_pauseButton);
        }
        else if (m_currentPanel == m_pauseMenuPanel)
        {
            TapEvent(m_resumeGameButton);
        }
    }
    
    private void TapEvent(IUIObject obj)
    {
        m_tapEvent.evt = POINTER_INFO.INPUT_EVENT.TAP;
        obj.OnInput(m_tapEvent);
    }

}
