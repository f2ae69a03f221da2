using UnityEngine;
using Rewired;
using FMODUnity;
using DG.Tweening;

///<summary>
///The main manager script that alllows other objects to find systems like audio and menu text
/// </summary>
public class BaseManager : MonoBehaviour
{
	private static BaseManager _instance;
	public static BaseManager instance
	{
		get
		{
			// If the Awake assignment hasn't run yet, this falls back to a scene search. It logs
			// an error and returns null when there is no BaseManager in the scene.
			if (_instance == null)
			{
				_instance = FindObjectOfType<BaseManager>();
			}
			if (_instance == null)
			{
				Debug.LogError("Need to add an instance to scene.");
			}
			return _instance;
		}
	}

	public GameSettings gameSettings;
	public FolkMap folkMap;
	public ManagerPrefabs prefabs;	//added in editor

	[HideInInspector] public SaveManager saveManager;
	public GameObject idealStudioPrefab;
	[HideInInspector] public ControllerText controllerText;	//Optional - only exists in menu
	[HideInInspector] public TransitionController transitionController;	//Optional - component of load scene controller
	public MainMenuBase mainMenuBase;

	[Header("Mouse")]
	public Texture2D cursor;
	public Vector2 hotSpot;
	public Texture2D cursorArrow;
	public Vector2 arrowHotSpot;
	private Vector3 storedMousePosition;
	private float timeAtLastMouseMovement;
	/// <summary>
	/// The cursor counts as stale once two unscaled seconds pass with no mouse movement. Unscaled
	/// time keeps this working while the game is paused with a timeScale of 0.
	/// </summary>
	public static bool cursorIsStale
	{
		get
		{
			return Time.unscaledTime > instance.timeAtLastMouseMovement + 2;
		}
	}

	public Player player;	//Rewired player object to use with GetButton etc.
	public StudioListener fmodListener;
	[HideInInspector] public UICameraManager uICameraManager;

	public bool isInMenu;
	static public bool gameWorldActive = false;

	public bool logVerbose;
	const string exhibitionModeArg = "-exhibitionMode";

	private void Awake()
	{
		// Assigning here means the instance getter resolves to this object during other scripts'
		// Start without a FindObjectOfType search.
		_instance = this;
	}
	// Use this for initialization
	public void Start () 
	{
		// With this set, Unity reuses one Collision object across callbacks, so scripts that keep
		// a Collision past the callback see its data change.
		Physics.reuseCollisionCallbacks = true;
		Cursor.visible = false;
		UpdateCursor();

		if(gameSettings.legacySoundsStartMuted)
		{
			AudioListener.volume = 0;
		}

		// Player 0 is the one Rewired player whose input drives the game. ControllerText also
		// reads its maps through this field.
		player = ReInput.players.GetPlayer(0);

		//check if we're in exhibition mode for Steam Next Fest
		string[] args = System.Environment.GetCommandLineArgs();
        // Each argument is compared exactly, so only the flag written as "-exhibitionMode" turns
        // exhibition mode on.
        for (int i = 0; i < args.Length; i++)
        {
			if(args[i] == exhibitionModeArg)
			{
				GameSettings.currentSettings.isInExhibitionMode = true;
			}
		}
	}
	
	// Update is called once per frame
	public void Update () 
	{
		//hide / show mouse
		Vector3 mousePosition = Input.mousePosition;
		// Holding the mouse-move button counts as movement, so it keeps the cursor shown even when
		// the pointer doesn't move.
		if(mousePosition != storedMousePosition || player.GetButton(MGR.INPUTS.Mouse_Move_Button))
		{
			storedMousePosition = mousePosition;
			Cursor.visible = true;
			timeAtLastMouseMovement = Time.unscaledTime;
		}
		else
		{
			// In menus the cursor stays visible however long the mouse is idle.
			if(cursorIsStale && !isInMenu)
			{
				Cursor.visible = false;
			}
		}
	}
	///<summary>
	///Spawns a sound object under the parent and returns its audio source
	///</summary>
	public AudioSource RequestAudioSource(GameObject parent, bool permanent)
	{
		// The sound object is parented to the given object and placed at its position, so it moves
		// with it. A null parent throws here.
		SoundHit soundHit = Instantiate<GameObject>(prefabs.basicSoundPrefab, parent.transform.position, parent.transform.rotation, parent.transform).GetComponent<SoundHit>();
		soundHit.permanent = permanent;
		return soundHit.audioS;
	}

	///<summary>
	///Sets the object to be the parent of the FMOD listener
	///</summary> 
	public static void SetListenerParent(Transform parent)
	{
		//set parent for listener
		Transform listener = instance.fmodListener.transform;
		listener.parent = parent;
		// The pose is reset after reparenting so the listener sits at the parent's origin and
		// faces the same way.
		listener.localPosition = Vector3.zero;
		listener.localEulerAngles = Vector3.zero;
		Debug.Log("moved fmod listener to be a child of: " + parent, listener);
	}

	/// <summary>
	/// Sets the ui camera to menu mode if true, and switches to gameplay mode if false
	/// </summary>
	/// <param name="value"></param>
	public static void SetIsInMenu(bool value)
	{
		// Repeated calls with the current value are ignored, so the camera, input mode and cursor
		// only switch on a real change.
		if(instance.isInMenu != value)
		{
			if(instance.logVerbose)
			Debug.Log("setting menu mode to: " + value);
			UICameraManager.SetToMenuMode(value);

			if(value)
			{
				ControllerManager.SetModeUI();
			}
			else
			{
				ControllerManager.SetModeGameplay();
			}

			// isInMenu is set before UpdateCursor because UpdateCursor chooses the cursor image
			// from it.
			instance.isInMenu = value;
			instance.UpdateCursor();
			PostProcessingManager.Refresh();
		}
	}
	///<summary>
	///sets the in game cursor   
	///</summary>
	public void UpdateCursor()
	{
		if(isInMenu)
		{
			Cursor.SetCursor(cursorArrow, arrowHotSpot, CursorMode.Auto);
		}
		else
		{
			Cursor.SetCursor(cursor, hotSpot, CursorMode.Auto);
		}
	}

	[System.Serializable]
	///<summary>
	///Prefabs used to spawn common objects.
	/// </summary>
	public struct ManagerPrefabs
	{
		public GameObject dripperPrefab;
		public GameObject basicSoundPrefab;	//object that serves as a hit sound for properties
		public GameObject genericHumanPrefab;	//a person prefab that can be modified
	}
}
