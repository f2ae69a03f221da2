using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The scenes, built in code as the engine would load them from scene files: the base scene (the
/// managers, the menus, the camera and the UI), loaded at start, and the world (the goose, a few
/// props, a person, zones and goals' places), registered as the main scene, which the game's own
/// Loading loads with a slot and unloads when the game is quit. Art is left blank. Each is built
/// under an inactive root, then woken at once, as a scene load does.
/// </summary>
public partial class Scene
{
    public GameObject root;
    public BaseManager baseManager;
    public GameManager gameManager;
    public MainMenuBase mainMenuBase;
    public CameraManager cameraManager;
    public Goose goose;
    public Prop carryProp;
    public Prop dragProp;
    public Brain person;
    public PeckSwitch peckSwitch;
    public PropZone propZone;
    public FloatieZone water;
    public ShooZone shooZone;
    public Dictionary<string, GameObject> named = new Dictionary<string, GameObject>();

    /// <summary>Registers the scenes and loads the base scene; frames are run by the caller.</summary>
    public static Scene Build()
    {
        var scene = new Scene();
        scene.BuildAll();
        return scene;
    }

    GameObject Make(string name, GameObject parent, Vector3 position, params Type[] components)
    {
        var go = new GameObject(name, components);
        go.transform.SetParent(parent == null ? root.transform : parent.transform, false);
        go.transform.position = position;
        named[name] = go;
        return go;
    }

    T Add<T>(string name, GameObject parent = null) where T : Component
    {
        return Make(name, parent, Vector3.zero).AddComponent<T>();
    }

    void BuildAll()
    {
        InputSetup.Initialize();
        UnityEngine.SceneManagement.SceneManager.Register(SceneList.baseScene, BuildBase);
        UnityEngine.SceneManagement.SceneManager.Register(SceneList.mainScene, BuildMain);
        UnityEngine.SceneManagement.SceneManager.LoadScene(SceneList.baseScene);
    }

    void BuildBase()
    {
        root = new GameObject("Base");
        root.SetActive(false);

        // Managers.
        var settings = ScriptableObject.CreateInstance<GameSettings>();
        GameSettings.currentSettings = settings;
        var managers = Make("Managers", null, Vector3.zero);
        baseManager = managers.AddComponent<BaseManager>();
        baseManager.gameSettings = settings;
        baseManager.folkMap = ScriptableObject.CreateInstance<FolkMap>();
        var areas = new List<FolkMap.FolkArea>();
        foreach (GoalListArea area in Enum.GetValues(typeof(GoalListArea)))
        {
            areas.Add(new FolkMap.FolkArea { area = area, people = new[] { Folk.gardener } });
        }
        baseManager.folkMap.areas = areas.ToArray();
        managers.AddComponent<SaveManager>();
        managers.AddComponent<SettingsWardrobe>();
        managers.AddComponent<ControllerManager>();
        var controllerText = managers.AddComponent<ControllerText>();
        controllerText.controllerGlyphSet = ScriptableObject.CreateInstance<ControllerGlyphSet>();
        managers.AddComponent<UIInputManager>();
        managers.AddComponent<MusicMachine>();
        managers.AddComponent<SharedAudioEvents>();
        BuildCameraAngles(managers.AddComponent<CameraAngleManager>());
        var inGameUI = managers.AddComponent<InGameUI>();
        inGameUI.enabled = false;
        inGameUI.pauseMenuAnimator = managers.AddComponent<Animator>();
        var pause = Make("PauseMenu", null, Vector3.zero);
        pause.SetActive(false);
        inGameUI.pauseMenu = pause.AddComponent<PauseMenu>();
        inGameUI.pauseMenu.waitMenu = Add<WaitMenu>("WaitMenu", pause);
        inGameUI.pauseMenu.waitMenu.elements = new[] { Make("WaitYes", pause, Vector3.zero), Make("WaitNo", pause, Vector3.zero) };
        inGameUI.pauseMenu.waitMenu.enabled = false;
        inGameUI.pauseMenu.enabled = false;
        pause.SetActive(true);
        var transition = Make("Transition", null, Vector3.zero);
        transition.SetActive(false);
        var transitionController = transition.AddComponent<TransitionController>();
        transitionController.myAnimator = transition.AddComponent<Animator>();
        transitionController.screenWipe = Add<ScreenWipe>("Wipe", transition);
        transitionController.loadingThrobber = Make("Throbber", transition, Vector3.zero).transform;
        transition.SetActive(true);

        baseManager.fmodListener = Make("Listener", null, Vector3.zero).AddComponent<FMODUnity.StudioListener>();
        BuildMenus();
        AddUICamera();
        AddGoalList();
        AddSound();
        AddMenus();
        AddControls();
        AddOdds();
        root.SetActive(true);
    }

    void BuildMain()
    {
        root = new GameObject("Main");
        root.SetActive(false);
        gameManager = Make("GameManager", null, Vector3.zero).AddComponent<GameManager>();
        BuildWorld();
        BuildGoose();
        BuildCamera();
        AddMovement();
        AddBeak();
        AddWorld();
        AddGoals();
        AddCamera();
        AddGooseControls();
        AddSoundSources();
        AddClocks();
        root.SetActive(true);
    }

    // What each part of the game adds to the base scene and to the world, in host/Scene.*.cs.
    partial void AddMovement();
    partial void AddBeak();
    partial void AddWorld();
    partial void AddGoals();
    partial void AddGoalList();
    partial void AddCamera();
    partial void AddUICamera();
    partial void AddSound();
    partial void AddSoundSources();
    partial void AddMenus();
    partial void AddControls();
    partial void AddGooseControls();
    partial void AddOdds();
    partial void AddClocks();

    void BuildMenus()
    {
        var menus = Make("MainMenu", null, Vector3.zero);
        menus.SetActive(false);
        mainMenuBase = menus.AddComponent<MainMenuBase>();
        baseManager.mainMenuBase = mainMenuBase;
        mainMenuBase.UIWorldAnimator = menus.AddComponent<Animator>();
        mainMenuBase.mainMenu = Add<MainMenu>("Main", menus);
        mainMenuBase.saveMenu = Add<SaveMenu>("Save", menus);
        mainMenuBase.eraseSelectMenu = Add<EraseSelectMenu>("EraseSelect", menus);
        mainMenuBase.eraseConfirmMenu = Add<EraseConfirmMenu>("EraseConfirm", menus);
        mainMenuBase.optionsMenu = Add<SettingsMenu>("Options", menus);
        mainMenuBase.optionsMenu.settingPaddingPrefab = RowPrefab(0);
        mainMenuBase.optionsMenu.settingButtonPrefab = RowPrefab(1);
        mainMenuBase.optionsMenu.settingOptionPrefab = RowPrefab(2);
        mainMenuBase.quitConfirmMenu = Add<QuitConfirmMenu>("QuitConfirm", menus);
        mainMenuBase.creditsMenu = Add<CreditsMenu>("Credits", menus);
        mainMenuBase.creditsMenu.myAnimator = mainMenuBase.creditsMenu.gameObject.AddComponent<Animator>();
        mainMenuBase.creditsMenu.gameObject.SetActive(false);
        mainMenuBase.splashScreenMenu = Add<SplashScreenMenu>("Splash", menus);
        foreach (var menu in menus.GetComponentsInChildren<MonoBehaviour>(true))
        {
            if (menu is IMenuScreen && !(menu is MainMenuBase))
            {
                menu.enabled = false;
            }
        }
        menus.SetActive(true);
    }

    void BuildCamera()
    {
        var cam = Make("Main Camera", null, new Vector3(0, 10, -15));
        cam.tag = "MainCamera";
        var camera = cam.AddComponent<Camera>();
        cameraManager = cam.AddComponent<CameraManager>();
        cameraManager.myCamera = camera;
        cameraManager.rotationPivot = cam.transform;
        cameraManager.nonHumanFallbackTarget = Make("Village", null, Vector3.zero).transform;
        cameraManager.blurEffect = cam.AddComponent<UnityStandardAssets.ImageEffects.BlurOptimized>();
        cameraManager.blurEffect.enabled = false;
        var postProcessing = cam.AddComponent<PostProcessingManager>();
        postProcessing.postProcessVolume = cam.AddComponent<UnityEngine.Rendering.PostProcessing.PostProcessVolume>();
        postProcessing.postProcessVolume.profile.AddSettings<UnityEngine.Rendering.PostProcessing.AmbientOcclusion>();
        postProcessing.postProcessLayer = cam.AddComponent<UnityEngine.Rendering.PostProcessing.PostProcessLayer>();
    }

    /// <summary>
    /// Two triangles of angle samples over the village, fenced by one box: lower and turned one way
    /// to the south-east, higher and turned the other to the north-west, so that the two meet at the
    /// start as a plain view from the south; the other corners limit the zoom.
    /// </summary>
    void BuildCameraAngles(CameraAngleManager manager)
    {
        var angles = new[] { new Vector3(50, 0, 0), new Vector3(35, -20, 0), new Vector3(45, 20, 0), new Vector3(40, 0, 0) };
        var zoomLimits = new[] { 0.5f, 0, 0, 1 };
        var corners = new CameraAngleSample[4];
        for (int i = 0; i < 4; i++)
        {
            corners[i] = Add<CameraAngleSample>("AngleSample" + i);
            corners[i].transform.position = new Vector3(i % 2 == 0 ? -50 : 50, 0, i < 2 ? -50 : 50);
            corners[i].angle = angles[i];
            corners[i].zoomLimit = zoomLimits[i];
        }
        var fence = new CameraFence { cameraFenceColliders = new Collider[] { Make("CameraFence", null, Vector3.zero, typeof(BoxCollider)).GetComponent<BoxCollider>() } };
        ((BoxCollider)fence.cameraFenceColliders[0]).size = new Vector3(100, 100, 100);
        fence.cameraFenceColliders[0].enabled = false;
        var polygon = new CameraAnglePolygonData { cameraFence = fence };
        manager.tris.Add(new CameraAngleTri { cornerA = corners[0], cornerB = corners[1], cornerC = corners[2], polygonData = polygon });
        manager.tris.Add(new CameraAngleTri { cornerA = corners[1], cornerB = corners[3], cornerC = corners[2], polygonData = polygon });
    }

    void BuildWorld()
    {
        // The ground, a metre thick with its top at 0, round the pond's hollow (x -2..2, z -11..-5.5): a steep edge to
        // the north, a floor under the water, and to the south a bank that falls from the ground at 15° for 2.5 m.
        MakeSolid("Ground", new Vector3(-50, -1, -5.5f), new Vector3(50, 0, 50));
        MakeSolid("GroundSouth", new Vector3(-50, -1, -50), new Vector3(50, 0, -11));
        MakeSolid("GroundWest", new Vector3(-50, -1, -11), new Vector3(-2, 0, -5.5f));
        MakeSolid("GroundEast", new Vector3(2, -1, -11), new Vector3(50, 0, -5.5f));
        MakeSolid("PondFloor", new Vector3(-2, -2.5f, -11), new Vector3(2, -1.5f, -5.5f));
        var bank = Make("PondBank", null, new Vector3(0, 0, -11), typeof(BoxCollider)).GetComponent<BoxCollider>();
        bank.size = new Vector3(4, 1, 2.5f);
        bank.center = new Vector3(0, -0.5f, 1.25f);
        bank.transform.rotation = Quaternion.Euler(15, 0, 0);
        carryProp = MakeProp("Bell", new Vector3(0, 0.1f, 1.2f), false);
        dragProp = MakeProp("Crate", new Vector3(-3, 0.3f, 0), true);

        // A person with a head, hands and a home for the bell.
        var personObject = Make("Gardener", null, new Vector3(6, 0, 6));
        personObject.SetActive(false);
        personObject.AddComponent<CapsuleCollider>();
        // A kinematic body, as a person who moves has: the goose is held out of bodiless solids only, so it can reach him.
        personObject.AddComponent<Rigidbody>().isKinematic = true;
        personObject.AddComponent<Holder>();
        personObject.AddComponent<SpecificPerson>().who = Folk.gardener;
        person = personObject.AddComponent<Brain>();
        person.head = Make("GardenerHead", personObject, new Vector3(6, 1.7f, 6)).transform;
        Make("GardenerHand", personObject, new Vector3(6.3f, 1, 6.3f), typeof(Grasper));
        personObject.SetActive(true);

        // A switch to peck.
        var switchObject = Make("Switch", null, new Vector3(2, 0.3f, 0), typeof(BoxCollider));
        // A kinematic body, so that the goose walks on past it (it is held out of bodiless solids only) and props still hit it.
        switchObject.AddComponent<Rigidbody>().isKinematic = true;
        peckSwitch = switchObject.AddComponent<PeckSwitch>();

        // Water, a zone the gardener shoos the goose from, and a zone that keeps props.
        water = MakeZone("Pond", new Vector3(0, -0.2f, -8), new Vector3(4, 1, 4)).AddComponent<FloatieZone>();
        var shooObject = MakeZone("Vegetables", new Vector3(8, 0, 0), new Vector3(3, 2, 3));
        shooObject.SetActive(false);
        shooZone = shooObject.AddComponent<ShooZone>();
        shooZone.owners = new List<Folk> { Folk.gardener };
        shooZone.shooTowards = new[] { Make("ShooPoint", null, new Vector3(4, 0, 0)).transform };
        shooObject.SetActive(true);
        var shooTrigger = MakeZone("Gate", new Vector3(8, 0, -4), new Vector3(1, 2, 1)).AddComponent<ShooTrigger>();
        propZone = MakeZone("Picnic", new Vector3(-6, 0.5f, 6), new Vector3(3, 1, 3)).AddComponent<PropZone>();
    }

    GameObject[] rowPrefabs;

    /// <summary>
    /// The settings rows' prefabs, blank but for the parts the row scripts use: 0 padding, 1 a
    /// clickable button row with a label, 2 an option row with a label, a value and an arrow each
    /// side. They are kept under an inactive holder, out of play, and copied by the menus.
    /// </summary>
    GameObject RowPrefab(int kind)
    {
        if (rowPrefabs == null)
        {
            var holder = new GameObject("RowPrefabs");
            holder.SetActive(false);
            rowPrefabs = new GameObject[3];
            for (int i = 0; i < 3; i++)
            {
                var row = rowPrefabs[i] = new GameObject(i == 0 ? "Padding" : "Row", typeof(RectTransform));
                row.transform.SetParent(holder.transform, false);
                if (i == 0)
                {
                    continue;
                }
                var label = row.AddComponent<LocalizedText>();
                ButtonUI ui = i == 1 ? row.AddComponent<ButtonUI>() : row.AddComponent<SettingUI>();
                ui.labelText = label;
                ui.mouseButton = row.AddComponent<MouseableButton>();
                if (i == 2)
                {
                    var value = new GameObject("Value");
                    value.transform.SetParent(row.transform, false);
                    SetField(ui, "valueText", value.AddComponent<LocalizedText>());
                    foreach (string side in new[] { "Left", "Right" })
                    {
                        var arrow = new GameObject(side + "Arrow", typeof(RectTransform));
                        arrow.transform.SetParent(row.transform, false);
                        SetField(ui, side.ToLower() + "ArrowTextMesh", arrow.AddComponent<TMPro.TextMeshPro>());
                        SetField(ui, "mouseButton" + side, arrow.AddComponent<MouseableButton>());
                    }
                }
            }
        }
        return rowPrefabs[kind];
    }

    /// <summary>Sets a serialized private field, as a scene file does.</summary>
    static void SetField(object target, string field, object value)
    {
        target.GetType().GetField(field, System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.NonPublic).SetValue(target, value);
    }

    /// <summary>A solid box from corner min to corner max.</summary>
    void MakeSolid(string name, Vector3 min, Vector3 max)
    {
        Make(name, null, (min + max) / 2, typeof(BoxCollider)).GetComponent<BoxCollider>().size = max - min;
    }

    /// <summary>A trigger box: the plain form of a zone.</summary>
    GameObject MakeZone(string name, Vector3 position, Vector3 size)
    {
        var zone = Make(name, null, position, typeof(BoxCollider));
        var box = zone.GetComponent<BoxCollider>();
        box.isTrigger = true;
        box.size = size;
        return zone;
    }

    /// <summary>
    /// A prop: a rigidbody with a collider and a beak handle on top. A small one's box reaches 0.6
    /// down from its top, so that it stands on the ground with its handle at beak height.
    /// </summary>
    Prop MakeProp(string name, Vector3 position, bool needsToBeDragged)
    {
        var go = Make(name, null, position, typeof(Rigidbody), typeof(BoxCollider));
        go.SetActive(false);
        var box = go.GetComponent<BoxCollider>();
        box.size = needsToBeDragged ? Vector3.one * 0.6f : new Vector3(0.2f, 0.7f, 0.2f);
        box.center = needsToBeDragged ? Vector3.zero : Vector3.down * 0.25f;
        var prop = go.AddComponent<Prop>();
        prop.needsToBeDragged = needsToBeDragged;
        Make(name + "Handle", go, position + Vector3.up * 0.1f).AddComponent<BeakHandle>();
        go.SetActive(true);
        return prop;
    }

    void BuildGoose()
    {
        var go = Make("Goose", null, Vector3.zero);
        go.SetActive(false);
        go.AddComponent<Rigidbody>();
        go.AddComponent<Animator>();
        go.AddComponent<CapsuleCollider>();
        go.AddComponent<Holder>();
        go.AddComponent<RootMotion.FinalIK.AimIK>();
        go.AddComponent<RootMotion.FinalIK.FABRIK>();
        goose = go.AddComponent<Goose>();
        goose.honkHearAtDistance = go.AddComponent<HearAtDistance>();
        goose.honkHearAtDistance.distance = 8;
        goose.gooseHonker.honkAudioEvent = "event:/goose/honk";
        goose.gooseHonker.muffledHonkAudioEvent = "event:/goose/honk_muffled";
        goose.gooseHonker.honkParticleSystem = go.AddComponent<ParticleSystem>();
        goose.gooseHonker.muffledHonkParticleSystem = Make("MuffledHonk", go, Vector3.zero).AddComponent<ParticleSystem>();
        goose.gooseShooer.shooParticles = Make("ShooDust", go, Vector3.zero).AddComponent<ParticleSystem>();
        var tuning = ScriptableObject.CreateInstance<GooseTuningData>();
        tuning.maxUpwardVelocity = 2;
        tuning.tuningSet.walking = new GooseTuning { maxSpeed = 2, turnSpeedAtStationary = 720, turnSpeedAtMaxSpeed = 360, accelerationUp = 8, accelerationDown = 12 };
        tuning.tuningSet.running = new GooseTuning { maxSpeed = 4, turnSpeedAtStationary = 720, turnSpeedAtMaxSpeed = 240, accelerationUp = 10, accelerationDown = 12 };
        goose.tuningData = tuning;
        // The head bone's beak is along its local -x, as the dragger's head turn takes it; the hold
        // point keeps the goose's axes, for what it carries.
        var head = Make("Head", go, new Vector3(0, 0.8f, 0.3f));
        head.transform.rotation = Quaternion.Euler(90, 90, 0);
        head.AddComponent<SphereCollider>().radius = 0.15f;
        goose.holdParent = Make("HoldParent", head, new Vector3(0, 0.8f, 0.5f), typeof(Grasper)).transform;
        goose.holdParent.rotation = Quaternion.identity;
        goose.lookTarget = Make("LookTarget", go, new Vector3(0, 0.8f, 1));
        goose.targetHighlightPrefab = new GameObject("TargetHighlight");
        goose.gooseCameraHelper.distance = 1;
        goose.gooseLightBarHelper.flashDuration = 0.5f;
        go.SetActive(true);
    }
}
