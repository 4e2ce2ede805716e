// The host's part of the scenes: what the Unity editor's scene files would hold. Builds the menu
// scene in code, every public field of GUIManager set to an object under its panel, and the
// game level (level 2) that LoadLevelAdditiveAsync(2) loads.
using System;
using System.Reflection;
using UnityEngine;

/// <summary>
/// Builds the scenes by reflection over GUIManager's public fields. A field's name gives its
/// object's name through ObjectName, and the field's type gives the component that Create adds.
/// Every helper reads and writes fields on s_gui, so they work only once Menu has set it.
/// </summary>
public static class Scene
{
    /// <summary>
    /// Set by Menu. BuildMenu returns it once Engine.BuildScene has run Menu.
    /// </summary>
    static GUIManager s_gui;

    // The menu scene; returns its GUIManager
    public static GUIManager BuildMenu()
    {
        // Engine.Levels maps a level index to the code that builds that level. Level 2 is
        // registered before the menu exists.
        Engine.Levels[2] = BuildLevel;
        // s_gui is read only after BuildScene has run Menu, which fills it.
        Engine.BuildScene(Menu);
        return s_gui;
    }

    static void Menu()
    {
        // The GUI camera is tagged, and its transform is the root under which Fields places the
        // panel manager, the frame, the pad and the other top objects.
        GameObject camera = new GameObject("GuiCamera");
        camera.tag = "GuiCamera";
        camera.AddComponent<Camera>();
        camera.AddComponent<AudioListener>();
        new GameObject("XperiaInput").AddComponent<XperiaInput>();

        // s_gui must be set before the first Fields call, because Fields writes its results into
        // it.
        s_gui = new GameObject("GUIManager").AddComponent<GUIManager>();
        Fields(camera.transform, "m_gameMenuPanelManager", "m_blackFade", "m_heistBackground", "m_frameParent",
            "m_cutsceneTopStripe", "m_cutsceneBottomStripe", "m_playstationPad");
        Transform panels = Of("m_gameMenuPanelManager");
        s_gui.m_blackFade.AddComponent<GUITexture>();
        s_gui.m_heistBackground.AddComponent<MeshRenderer>();
        s_gui.m_heistBackground.AddComponent<AudioSource>();
        // Cloned after the MeshRenderer and AudioSource are added, so the copy carries both.
        s_gui.m_heistBackgroundPrefab = (GameObject)UnityEngine.Object.Instantiate(s_gui.m_heistBackground);

        Transform frame = Of("m_frameParent");
        Fields(frame, "m_topLeftFrameCorner", "m_topRightFrameCorner", "m_bottomLeftFrameCorner", "m_bottomRightFrameCorner",
            "m_leftFrameBorder", "m_rightFrameBorder", "m_topFrameBorder", "m_bottomFrameBorder",
            "m_topLeftBorderEnd", "m_topRightBorderEnd", "m_bottomLeftBorderEnd", "m_bottomRightBorderEnd");
        // Only the top border is moved, 14 units up. The other frame pieces stay at their parent's
        // origin.
        Of("m_topFrameBorder").localPosition = new Vector3(0.0f, 14.0f, 0.0f);

        Fields(Of("m_playstationPad"), "m_playStationLeftShoulder", "m_playStationRightShoulder", "m_playStationLeftArrow",
            "m_playStationRightArrow", "m_playStationUpArrow", "m_playStationDownArrow", "m_playStationCross",
            "m_playStationSquare", "m_playStationCircle");
        // Every child of the pad at this point is one of the nine buttons just created.
        foreach (Transform button in Of("m_playstationPad"))
        {
            // Lit (active) only while a hint shows it
            button.gameObject.active = false;
        }
        s_gui.m_playstationActiveMaterial = new Material();

        // Main menu: the entries are the swipe list's items
        Transform main = Panel("m_mainMenuPanel");
        Fields(main, "m_mainMenuSwipeList");
        // The six entries become UIListItems built with no parent and are handed to the list as
        // sceneItems.
        Items("m_mainMenuSwipeList", "m_playButton", "m_resumeFromSavedGameButton", "m_chaptersButton",
            "m_mainMenuOptionsButton", "m_creditsButton", "m_quitButton");
        s_gui.m_mainMenuSwipeList.viewableArea = new Vector2(28.0f, 10.0f);
        foreach (UIButton entry in new UIButton[] { s_gui.m_playButton, s_gui.m_resumeFromSavedGameButton, s_gui.m_chaptersButton,
            s_gui.m_mainMenuOptionsButton, s_gui.m_creditsButton, s_gui.m_quitButton })
        {
            entry.width = entry == s_gui.m_playButton ? 20.0f : 15.0f;
            // The text's mesh, until Start has it rasterized
            entry.gameObject.AddComponent<MeshRenderer>();
            entry.gameObject.AddComponent<MeshFilter>();
        }
        // The left and right swipe buttons share one parent, and that parent alone forms
        // m_mainMenuItems.
        Transform mainSwipe = Node("SwipeButtonsMainMenu", main);
        Fields(mainSwipe, "m_mainMenuSwipeLeftButton", "m_mainMenuSwipeRightButton");
        s_gui.m_mainMenuItems = new GameObject[] { mainSwipe.gameObject };

        Fields(Panel("m_questionPanel"), "m_question", "m_startTutorialButton", "m_startNewGameButton", "m_questionBackButton");
        // Menu item arrays keep the objects in the order given here.
        s_gui.m_questionMenuItems = Objects("m_startTutorialButton", "m_startNewGameButton", "m_questionBackButton");

        string[] chapters = { "m_firstShootoutChapterButton", "m_tellerChapterButton", "m_managerChapterButton",
            "m_boardRoomChapterButton", "m_elevatorChapterButton", "m_irishChapterButton", "m_bankSurroundedChapterButton",
            "m_chaptersBackButton" };
        Transform chaptersPanel = Panel("m_chaptersPanel");
        Fields(chaptersPanel, "m_chaptersTitle");
        // The same name array fills the fields and the item list, so the seven chapter buttons and
        // then the back button form m_chaptersMenuItems. The title is a field but not an item.
        Fields(chaptersPanel, chapters);
        s_gui.m_chaptersMenuItems = Objects(chapters);

        Fields(Panel("m_quitConfirmPanel"), "m_quitConfirmLabel", "m_quitConfirmButton", "m_quitCancelButton");
        s_gui.m_quitConfirmMenuItems = Objects("m_quitConfirmButton", "m_quitCancelButton");

        InGame(Panel("m_inGamePanel"));

        Fields(Panel("m_pauseMenuPanel"), "m_accelerometersCalibratedMessage", "m_resumeGameButton", "m_restartButton",
            "m_optionsButton", "m_pauseExitButton");
        s_gui.m_pauseMenuItems = Objects("m_resumeGameButton", "m_restartButton", "m_optionsButton", "m_pauseExitButton");

        // Only the tilt calibration fades the message in
        s_gui.m_accelerometersCalibratedMessage.SetColor(new Color(1.0f, 1.0f, 1.0f, 0.0f));

        Options(Panel("m_optionsMenuPanel"));
        Failed(Panel("m_failedPanel"));
        // Both fields refer to the same failed panel object.
        s_gui.m_failedMenuPanel = s_gui.m_failedPanel;

        Transform credits = Panel("m_creditsPanel");
        Fields(credits, "m_creditsRollList", "m_creditsBackButton", "m_creditsNextButton");
        // The next button is hidden from the start, yet it remains in m_creditsMenuItems.
        s_gui.m_creditsNextButton.Hide(true);
        // CreditsTitle has no field and no m_ prefix, so it stays a plain item under that exact
        // name.
        Items("m_creditsRollList", "CreditsTitle", "m_creditsArtLabel", "m_creditsDesignLabel", "m_creditsProgrammingLabel",
            "m_creditsSoundsLabel", "m_creditsVoicesLabel", "m_creditsLocalisationLabel", "m_creditsQALabel",
            "m_creditsTrailerLabel", "m_creditsSpecialThanksLabel");
        s_gui.m_creditsMenuItems = Objects("m_creditsBackButton", "m_creditsNextButton");

        Fields(Panel("m_loadingPanel"), "m_loadingBar", "m_loadingLabel", "m_tipLabel", "m_topTip", "m_bottomTip",
            "m_leftHeadphones", "m_rightHeadphones");

        // Each sound array holds one AudioClip, so none of them is empty.
        s_gui.m_switchSounds = new AudioClip[] { new AudioClip() };
        s_gui.m_forwardSounds = new AudioClip[] { new AudioClip() };
        s_gui.m_backSounds = new AudioClip[] { new AudioClip() };
        s_gui.m_swipeSounds = new AudioClip[] { new AudioClip() };
    }

    static void InGame(Transform panel)
    {
        Fields(panel, "m_fireReloadButton", "m_reloadButton", "m_duckButtonsParent", "m_pauseButton", "m_shakeIndicator",
            "m_subtitles", "m_instructions", "m_weaponsBoard", "m_crosshair", "m_grenadeIndicator", "m_redTint", "m_redTintRenderer");
        // The red tint starts fully transparent (alpha 0), which Host.Show writes as "alpha 0.00".
        s_gui.m_redTintRenderer.material.color = new Color(1.0f, 0.0f, 0.0f, 0.0f);
        Fields(Of("m_fireReloadButton"), "m_gunBlast");
        Fields(Of("m_duckButtonsParent"), "m_duckCrouchingButton", "m_duckStandingLeftButton", "m_duckStandingRightButton");
        // A MessageDisplayer is added beside the component the field already holds.
        s_gui.m_subtitles.gameObject.AddComponent<MessageDisplayer>();
        s_gui.m_instructions.gameObject.AddComponent<MessageDisplayer>();

        // The weapons board: the weapon, its bullets in the clip and its magazines
        Transform board = Of("m_weaponsBoard");
        Fields(board, "m_tommyGun", "m_pistol", "m_rifle", "m_shotgun", "m_plusSign");
        // Ammo is a plain node with no field. Host.Show skips it, and Host.Hud reaches it as
        // m_tommyGunBulletBR's parent.
        Transform ammo = Node("Ammo", board);
        Fields(ammo, "m_tommyGunBulletBR", "m_tommyGunBulletTL", "m_pistolBulletFirst", "m_pistolBulletLast",
            "m_rifleBulletFirst", "m_rifleBulletLast", "m_shotgunBulletFirst", "m_shotgunBulletLast",
            "m_tommyGunMagazinesParent", "m_pistolMagazinesParent", "m_rifleMagazinesParent", "m_shotgunMagazinesParent");
        // Each weapon's last or top-left bullet marker is offset from the one at the Ammo origin.
        // For example, the tommy gun's top-left marker sits at (12, 1) and the pistol's last one
        // at (11, 0).
        Of("m_tommyGunBulletTL").localPosition = new Vector3(12.0f, 1.0f, 0.0f);
        Of("m_pistolBulletLast").localPosition = new Vector3(11.0f, 0.0f, 0.0f);
        Of("m_rifleBulletLast").localPosition = new Vector3(8.0f, 0.0f, 0.0f);
        Of("m_shotgunBulletLast").localPosition = new Vector3(2.0f, 0.0f, 0.0f);
        // Creates three Magazine UIButtons under each MagazinesParent, twelve in all.
        foreach (string magazines in new string[] { "m_tommyGunMagazinesParent", "m_pistolMagazinesParent", "m_rifleMagazinesParent", "m_shotgunMagazinesParent" })
        {
            for (int i = 0; i < 3; ++i)
            {
                Node("Magazine" + i, Of(magazines)).gameObject.AddComponent<UIButton>();
            }
        }

        // Four splatters are placed under the in-game panel, each hidden from the start.
        s_gui.m_splatters = new UIButton[4];
        for (int i = 0; i < s_gui.m_splatters.Length; ++i)
        {
            s_gui.m_splatters[i] = Node("Splatter" + i, panel).gameObject.AddComponent<UIButton>();
            s_gui.m_splatters[i].Hide(true);
        }
    }

    static void Options(Transform panel)
    {
        Fields(panel, "m_optionsList", "m_audioOptionsParent", "m_controlsOptionsParent", "m_optionsBackButton");
        Items("m_optionsList", "m_audioButton", "m_controlsButton");
        // This one swipe object begins both the audio and the controls item arrays, and the back
        // button ends both.
        Transform swipe = Node("SwipeButtonsOptions", panel);
        Fields(swipe, "m_optionsLeftButton", "m_optionsRightButton");

        Fields(Of("m_audioOptionsParent"), "m_soundEffectsLabel", "m_soundEffectsSwitch", "m_musicLabel", "m_musicSwitch",
            "m_voicesLabel", "m_voicesSwitch", "m_subtitlesLabel", "m_subtitlesSwitch", "m_languagesLabel",
            "m_languagesList", "m_firstLanguageItem", "m_previousLanguageButton", "m_nextLanguageButton");
        s_gui.m_audioOptionsMenuItems = new GameObject[] { swipe.gameObject, s_gui.m_soundEffectsSwitch.gameObject,
            s_gui.m_musicSwitch.gameObject, s_gui.m_voicesSwitch.gameObject, s_gui.m_subtitlesSwitch.gameObject,
            s_gui.m_languagesList.gameObject, s_gui.m_optionsBackButton.gameObject };

        Fields(Of("m_controlsOptionsParent"), "m_controlsLabel", "m_controlsList", "m_previousControlsButton", "m_nextControlsButton",
            "m_vibrateLabel", "m_vibrateSwitch", "m_horizontalSensitivityLabel", "m_horizontalSensitivitySlider",
            "m_verticalSensitivityLabel", "m_verticalSensitivitySlider", "m_horizontalInvertAxesLabel", "m_horizontalInvertSwitch",
            "m_verticalInvertAxesLabel", "m_verticalInvertSwitch");
        Items("m_controlsList", "m_touchControlsListItem", "GyroscopeControlsListItem", "m_tiltControlsListItem",
            "m_dpadControlsListItem", "m_thumbsticksControlsListItem");
        // Item 1 is GyroscopeControlsListItem, which has no field, so its text is set through the
        // list.
        s_gui.m_controlsList.GetItem(1).Text = "Gyroscope";
        s_gui.m_controlsOptionMenuItems = new GameObject[] { swipe.gameObject, s_gui.m_controlsList.gameObject,
            s_gui.m_vibrateSwitch.gameObject, s_gui.m_horizontalSensitivitySlider.gameObject,
            s_gui.m_verticalSensitivitySlider.gameObject, s_gui.m_horizontalInvertSwitch.gameObject,
            s_gui.m_verticalInvertSwitch.gameObject, s_gui.m_optionsBackButton.gameObject };
        // The controls options start inactive along with everything under them, while the audio
        // options stay active. Host.Find and Show skip the controls while they are inactive.
        s_gui.m_controlsOptionsParent.SetActiveRecursively(false);
    }

    static void Failed(Transform panel)
    {
        Fields(panel, "m_failedMessage", "m_headShotsStats", "m_torsoShotsStats", "m_legsShotsStats", "m_damageStats",
            "m_ammoStats", "m_failedRestartButton", "m_lastCheckpointButton", "m_failedExitButton", "m_failedNextButton");
        s_gui.m_failedMenuItems = Objects("m_failedRestartButton", "m_lastCheckpointButton", "m_failedExitButton", "m_failedNextButton");

        // The weapons' statistics prefabs, outside the scene's panels
        string[] prefabs = { "m_tommyStatsPrefab", "m_pistolStatsPrefab", "m_rifleStatsPrefab", "m_shotgunStatsPrefab" };
        // A null parent leaves the prefabs at the top of the scene, outside every panel.
        Fields(null, prefabs);
        for (int i = 0; i < prefabs.Length; ++i)
        {
            // The prefabs are spaced 8 units apart along x, at -12, -4, 4 and 12, all at y -2.
            Of(prefabs[i]).position = new Vector3(-12.0f + 8.0f * i, -2.0f, 0.0f);
            // Each prefab gets Accuracy and Time labels as plain children that have no fields.
            Node("Accuracy", Of(prefabs[i])).gameObject.AddComponent<SpriteText>();
            Node("Time", Of(prefabs[i])).gameObject.AddComponent<SpriteText>();
        }
    }

    // The game level: GamePlay with the four weapons, the tutorial, the audio managers,
    // a cover point and the main camera
    static void BuildLevel()
    {
        GameObject camera = new GameObject("MainCamera");
        camera.tag = "MainCamera";
        camera.AddComponent<Camera>();
        // The listener is disabled, so the level adds no second enabled listener beside the GUI
        // camera's.
        camera.AddComponent<AudioListener>().enabled = false;

        GamePlay gamePlay = new GameObject("GamePlay").AddComponent<GamePlay>();
        // The order matches the one GamePlay's comment gives. The numbers are bullets per clip and
        // shots per second, for example a 12-bullet pistol firing 3 shots a second.
        gamePlay.m_availableWeapons = new GenericWeapon[]
        {
            Weapon(GenericWeapon.WeaponType.TommyGun, 50, 10.0f),
            Weapon(GenericWeapon.WeaponType.Pistol, 12, 3.0f),
            Weapon(GenericWeapon.WeaponType.Rifle, 5, 1.0f),
            Weapon(GenericWeapon.WeaponType.Shotgun, 2, 1.0f)
        };
        gamePlay.m_coverPoint = new GameObject("CoverPoint").AddComponent<CoverPoint>();
        // The single cover point is Crouching, and GamePlay places the player at its position and
        // rotation.
        gamePlay.m_coverPoint.m_coverType = CoverPoint.CoverType.Crouching;

        new GameObject("Tutorial").AddComponent<Tutorial>();

        AmbientLoopManager ambient = new GameObject("AmbientLoopManager").AddComponent<AmbientLoopManager>();
        // The ambient loop is already playing when the level is built, so
        // AmbientLoopManager.PauseMusic finds it playing.
        Node("AmbientLoop", ambient.transform).gameObject.AddComponent<AudioSource>().Play();
        SoundEffectsManager effects = new GameObject("SoundEffectsManager").AddComponent<SoundEffectsManager>();
        // The Gunshots AudioSource is created but not started.
        Node("Gunshots", effects.transform).gameObject.AddComponent<AudioSource>();
    }

    static GenericWeapon Weapon(GenericWeapon.WeaponType type, int bulletsPerClip, float shotsPerSecond)
    {
        GenericWeapon weapon = new GameObject(type.ToString()).AddComponent<GenericWeapon>();
        weapon.m_weaponType = type;
        weapon.m_bulletsPerClip = bulletsPerClip;
        weapon.m_shotsPerSecond = shotsPerSecond;
        return weapon;
    }

    // ---- Building blocks ----

    static Transform Node(string name, Transform parent)
    {
        // Every object the helpers create goes through here. A null parent leaves the object at
        // the top level.
        GameObject go = new GameObject(name);
        go.transform.parent = parent;
        return go.transform;
    }

    // The object a GUIManager field is named after: m_playButton is PlayButton
    static string ObjectName(string field)
    {
        // Drops the m_ prefix and upper-cases the next character. Names without m_ pass through
        // unchanged.
        return field.StartsWith("m_") ? char.ToUpperInvariant(field[2]) + field.Substring(3) : field;
    }

    // Sets each named GUIManager field to a new object under the parent, with a component of the field's type
    static void Fields(Transform parent, params string[] fields)
    {
        foreach (string field in fields)
        {
            // GetField with only a name looks up public fields.
            FieldInfo f = typeof(GUIManager).GetField(field);
            f.SetValue(s_gui, Create(f.FieldType, ObjectName(field), parent));
        }
    }

    static object Create(Type type, string name, Transform parent)
    {
        // The object is always created first. A GameObject field gets that bare object, and any
        // other type is added through AddComponent<T> made generic at run time.
        GameObject go = Node(name, parent).gameObject;
        if (type == typeof(GameObject))
        {
            return go;
        }
        MethodInfo add = typeof(GameObject).GetMethod("AddComponent").MakeGenericMethod(type);
        return add.Invoke(go, null);
    }

    static Transform Panel(string field)
    {
        // Each panel is a field object placed under the panel manager.
        Fields(Of("m_gameMenuPanelManager"), field);
        return Of(field);
    }

    // Fills a scroll list with list items: GUIManager fields, or plain names for items no field holds
    static void Items(string list, params string[] items)
    {
        GameObject[] objects = new GameObject[items.Length];
        for (int i = 0; i < items.Length; ++i)
        {
            FieldInfo f = typeof(GUIManager).GetField(items[i]);
            // Items are built with no parent and reach the scroll list only through sceneItems.
            UIListItem item = (UIListItem)Create(typeof(UIListItem), ObjectName(items[i]), null);
            // Names with no GUIManager field, such as CreditsTitle or GyroscopeControlsListItem,
            // still become items.
            if (f != null)
            {
                f.SetValue(s_gui, item);
            }
            objects[i] = item.gameObject;
        }
        ((UIScrollList)typeof(GUIManager).GetField(list).GetValue(s_gui)).sceneItems = objects;
    }

    static Transform Of(string field)
    {
        object value = typeof(GUIManager).GetField(field).GetValue(s_gui);
        // A field holds either a GameObject or a component, and both resolve to their transform.
        return value is GameObject ? ((GameObject)value).transform : ((Component)value).transform;
    }

    static GameObject[] Objects(params string[] fields)
    {
        GameObject[] objects = new GameObject[fields.Length];
        for (int i = 0; i < fields.Length; ++i)
        {
            objects[i] = Of(fields[i]).gameObject;
        }
        return objects;
    }
}
