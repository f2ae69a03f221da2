using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The one scene, built in code as the engine would load it from a scene file: the managers, the
/// menus, the camera, the goose, a few props, a person, zones and goals. Art is left blank.
/// Everything is built under an inactive root, then woken at once, as a scene load does.
/// </summary>
public class Scene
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

    /// <summary>Builds the scene and wakes it; frames are run by the caller.</summary>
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
        root = new GameObject("Scene");
        root.SetActive(false);

        // Managers.
        var settings = ScriptableObject.CreateInstance<GameSettings>();
        GameSettings.currentSettings = settings;
        var managers = Make("Managers", null, Vector3.zero);
        baseManager = managers.AddComponent<BaseManager>();
        baseManager.gameSettings = settings;
        baseManager.folkMap = ScriptableObject.CreateInstance<FolkMap>();
        gameManager = managers.AddComponent<GameManager>();
        managers.AddComponent<SaveManager>();
        managers.AddComponent<ControllerManager>();
        var controllerText = managers.AddComponent<ControllerText>();
        controllerText.controllerGlyphSet = ScriptableObject.CreateInstance<ControllerGlyphSet>();
        managers.AddComponent<UIInputManager>();
        managers.AddComponent<MusicMachine>();
        managers.AddComponent<SharedAudioEvents>();
        managers.AddComponent<CameraAngleManager>();
        managers.AddComponent<InGameUI>().enabled = false;

        BuildMenus();
        BuildCamera();
        BuildWorld();
        BuildGoose();
        root.SetActive(true);
    }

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
    }

    void BuildWorld()
    {
        Make("Ground", null, new Vector3(0, -0.5f, 0), typeof(BoxCollider)).GetComponent<BoxCollider>().size = new Vector3(100, 1, 100);
    }

    void BuildGoose()
    {
        var go = Make("Goose", null, Vector3.zero);
        go.SetActive(false);
        go.AddComponent<Rigidbody>();
        go.AddComponent<Animator>();
        go.AddComponent<CapsuleCollider>();
        go.AddComponent<Holder>();
        goose = go.AddComponent<Goose>();
        var tuning = ScriptableObject.CreateInstance<GooseTuningData>();
        tuning.maxUpwardVelocity = 2;
        tuning.tuningSet.walking = new GooseTuning { maxSpeed = 2, turnSpeedAtStationary = 720, turnSpeedAtMaxSpeed = 360, accelerationUp = 8, accelerationDown = 12 };
        tuning.tuningSet.running = new GooseTuning { maxSpeed = 4, turnSpeedAtStationary = 720, turnSpeedAtMaxSpeed = 240, accelerationUp = 10, accelerationDown = 12 };
        goose.tuningData = tuning;
        var head = Make("Head", go, new Vector3(0, 0.8f, 0.3f));
        goose.holdParent = Make("HoldParent", head, new Vector3(0, 0.8f, 0.5f)).transform;
        goose.lookTarget = Make("LookTarget", go, new Vector3(0, 0.8f, 1));
        goose.targetHighlightPrefab = new GameObject("TargetHighlight");
        go.SetActive(true);
    }
}
