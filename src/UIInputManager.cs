/*
 * Polls every Rewired player each frame and turns UI actions into calls on public delegates, which
 * IMenuScreen objects join and leave through Subscribe and Unsubscribe. Direction actions use
 * repeating checks, so a held direction fires again and again, while the other actions use
 * GetButtonDown and fire once per press. The player list is fetched in Start, so Update and
 * AnyHodlingAction need Start to have run first.
 */
using System.Collections.Generic;
using UnityEngine;
using Rewired;

/* Centralised place for UI and controller input sampling. */
public class UIInputManager : MonoBehaviour
{
    /// <summary>
    /// If Awake has not yet set instance_, the scene is searched; the result can be null, which
    /// Subscribe and Unsubscribe check.
    /// </summary>
    public static UIInputManager instance { get { if (instance_ == null) instance_ = FindObjectOfType<UIInputManager>(); return instance_; } }

    private IList<Player> players;

    private static UIInputManager instance_;

    public delegate void UIInputEvent();
    public UIInputEvent onLeft;
    public UIInputEvent onRight;
    public UIInputEvent onUp;
    public UIInputEvent onDown;
    public UIInputEvent onAccept;
    public UIInputEvent onBack;
    public UIInputEvent onTertiary;
    public UIInputEvent onPause;
    public UIInputEvent onGoals;
    public UIInputEvent onEsc;


    public void Awake()
    {
        instance_ = this;
    }

    public void Start()
    {
        // The false argument leaves out Rewired's System player.
        players = ReInput.players.GetPlayers(false);
    }

    public void Update()
    {
        // Players are checked independently: two players, or the dpad and stick of one, pressing
        // up in the same frame call onUp twice.
        for(int i=0;i<players.Count;i++)
        {
            // dpad

            if (players[i].GetButtonRepeating(MGR.INPUTS.ACTION_DPAD_UP)) Up();
            if (players[i].GetButtonRepeating(MGR.INPUTS.ACTION_DPAD_DOWN)) Down();
            if (players[i].GetButtonRepeating(MGR.INPUTS.ACTION_DPAD_LEFT)) Left();
            if (players[i].GetButtonRepeating(MGR.INPUTS.ACTION_DPAD_RIGHT)) Right();

            // stick

            if (players[i].GetButtonRepeating(MGR.INPUTS.UI_STICK_Y)) Up();
            // Negative Y means down, and on X below, negative means left and positive means right.
            if (players[i].GetNegativeButtonRepeating(MGR.INPUTS.UI_STICK_Y)) Down();

            if (players[i].GetNegativeButtonRepeating(MGR.INPUTS.UI_STICK_X)) Left();
            if (players[i].GetButtonRepeating(MGR.INPUTS.UI_STICK_X)) Right();

            // back/accept

            if (players[i].GetButtonDown(MGR.INPUTS.UI_BACK)) Back();
            // Back is processed before Accept when both are pressed in one frame.
            if (players[i].GetButtonDown(MGR.INPUTS.UI_CONFIRM)) Accept();
            if (players[i].GetButtonDown(MGR.INPUTS.UI_TERTIARY)) Tertiary();
            if (players[i].GetButtonDown(MGR.INPUTS.ACTION_PAUSE)) Pause();
            if (players[i].GetButtonDown(MGR.INPUTS.ACTION_GOALS)) Goals();
            if (players[i].GetButtonDown(MGR.INPUTS.UI_ESCAPE)) Esc();
        }
    }

    /// <summary>
    /// True if any player holds the action this frame; reads players, so it needs Start to have
    /// run.
    /// </summary>
    public static bool AnyHodlingAction(int action)
    {
        for (int i = 0; i < instance.players.Count; i++)
        {
            if (instance.players[i].GetButton(action))
            {
                return true;
            }
        }
        return false;
    }

    /// <summary>
    /// Adds all ten handlers; subscribing the same screen twice makes each input reach it twice
    /// until it is unsubscribed twice.
    /// </summary>
    public static void Subscribe(IMenuScreen screen)
    {
        if (instance == null)
        {
            return;
        }
        instance.onLeft += screen.Left;
        instance.onRight += screen.Right;
        instance.onUp += screen.Up;
        instance.onDown += screen.Down;
        instance.onAccept += screen.Accept;
        instance.onBack += screen.Back;
        instance.onTertiary += screen.Tertiary;
        instance.onPause += screen.Pause;
        instance.onGoals += screen.Goals;
        instance.onEsc += screen.Esc;
    }

    /// <summary>
    /// Removing a handler that was never added leaves the delegate unchanged.
    /// </summary>
    public static void Unsubscribe(IMenuScreen screen)
    {
        if (instance == null)
        {
            return;
        }
        instance.onLeft -= screen.Left;
        instance.onRight -= screen.Right;
        instance.onUp -= screen.Up;
        instance.onDown -= screen.Down;
        instance.onAccept -= screen.Accept;
        instance.onBack -= screen.Back;
        instance.onTertiary -= screen.Tertiary;
        instance.onPause -= screen.Pause;
        instance.onGoals -= screen.Goals;
        instance.onEsc -= screen.Esc;
    }

    /// <summary>
    /// Null check needed because invoking a delegate with no subscribers throws.
    /// </summary>
    void Left()         { if (onLeft != null) onLeft(); }
    void Right()        { if (onRight != null) onRight(); }
    void Up()           { if (onUp != null) onUp(); }
    void Down()         { if (onDown != null) onDown(); }
    void Accept()       { if (onAccept != null) onAccept(); }
    void Back()         { if (onBack != null) onBack(); }
    void Tertiary()     { if (onTertiary != null) onTertiary(); }
    void Pause()        { if (onPause != null) onPause(); }
    void Goals()        { if (onGoals != null) onGoals(); }
    void Esc()          { if (onEsc != null) onEsc(); }

}
