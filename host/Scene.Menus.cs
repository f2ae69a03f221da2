using System;
using UnityEngine;

/// <summary>
/// The menus' scene parts: the main menu shown by its activator, highlights and mouse buttons, slot
/// labels, the options page's back button, menu music, and the clips whose animation events end
/// the screen wipe and the credits.
/// </summary>
public partial class Scene
{
    partial void AddMenus()
    {
        var menus = mainMenuBase.gameObject;
        menus.SetActive(false);
        Add<MainMenuActivator>("MainMenuActivator").mainMenuTransform = menus.transform;
        mainMenuBase.menuMusicEvent = "event:/music/menu";

        // Main menu: four mouse buttons stacked by a UIList, each with its highlight.
        var main = mainMenuBase.mainMenu;
        var list = Make("MainMenuList", main.gameObject, Vector3.zero, typeof(RectTransform), typeof(UIList));
        main.littleMenu.selectionChangeSound = "event:/UI/ui_move";
        main.beginHighlightElement = MakeButton("Begin", list, 0);
        main.optionsHighlightElement = MakeButton("Options", list, 1);
        main.creditsHighlightElement = MakeButton("Credits", list, 2);
        main.quitHighlightElement = MakeButton("Quit", list, 3);

        // Save menu: three slots with their labels, then erase.
        var save = mainMenuBase.saveMenu;
        save.highlightElements = new[] { MakeButton("Slot0", save.gameObject, 0), MakeButton("Slot1", save.gameObject, 1), MakeButton("Slot2", save.gameObject, 2), MakeButton("Erase", save.gameObject, 3) };
        for (int i = 0; i < 3; i++)
        {
            save.slotTexts[i] = named["Slot" + i + "Button"].AddComponent<LocalizedText>();
        }
        save.eraserAnimator = save.gameObject.AddComponent<Animator>();
        var erase = mainMenuBase.eraseSelectMenu;
        erase.eraseText1 = Add<LocalizedText>("EraseText0", erase.gameObject);
        erase.eraseText2 = Add<LocalizedText>("EraseText1", erase.gameObject);
        erase.eraseText3 = Add<LocalizedText>("EraseText2", erase.gameObject);
        mainMenuBase.eraseConfirmMenu.menuText = Make("EraseConfirmText", mainMenuBase.eraseConfirmMenu.gameObject, Vector3.zero).transform;

        // The options page's back button, for the mouse.
        var back = Make("OptionsBack", mainMenuBase.optionsMenu.gameObject, Vector3.zero, typeof(MouseableButton));
        var settingsBack = back.AddComponent<MainMenuSettingsBack>();
        SetField(settingsBack, "menus", new Menu[] { mainMenuBase.optionsMenu });
        back.AddComponent<BackButton>().backEvent.AddListener(settingsBack.Back);

        // Clips: the wipe ends half a second after it opens or closes; the camera reaches the
        // credits half a second after their trigger; the credits roll for three seconds each way.
        named["Transition"].GetComponent<TransitionController>().logVerbose = true;
        var wipe = named["Transition"].AddComponent<Clip>();
        wipe.animator = named["Transition"].GetComponent<Animator>();
        bool closed = false;
        wipe.starts = () => closed != (closed = wipe.animator.GetBool(TransitionController.paramTransitionClosed));
        wipe.atEnd = "OnWipeFinish";
        var toCredits = menus.AddComponent<Clip>();
        toCredits.animator = mainMenuBase.UIWorldAnimator;
        toCredits.starts = () => { bool set = toCredits.animator.IsTriggerSet("GoToCredits"); toCredits.animator.ResetTrigger("GoToCredits"); return set; };
        toCredits.atEnd = "BeginCreditsScroll";
        var roll = mainMenuBase.creditsMenu.gameObject.AddComponent<Clip>();
        roll.animator = mainMenuBase.creditsMenu.myAnimator;
        roll.speedParameter = "CreditsSpeed";
        roll.atStart = "CreditsOverBackwards";
        roll.atEnd = "CreditsOver";
        roll.length = 3;
    }

    /// <summary>A button the mouse can hover and click, selecting option index of its menu, with its highlight.</summary>
    GameObject MakeButton(string name, GameObject parent, int index)
    {
        var button = Make(name + "Button", parent, Vector3.zero, typeof(RectTransform), typeof(MouseableButton));
        ((RectTransform)button.transform).sizeDelta = new Vector2(200, 40);
        button.GetComponent<MouseableButton>().menuIndex = index;
        return Make(name + "Highlight", button, Vector3.zero);
    }

    /// <summary>
    /// An animation clip with events, played as the engine would (the Animator stand-in plays
    /// nothing): it starts when starts() says its state was entered, or else when its object is
    /// enabled, runs from the frame after it begins at the animator's speed parameter, and sends
    /// atStart to the animator's object at time 0 (at the start and when rewound there) and atEnd at
    /// its length.
    /// </summary>
    class Clip : MonoBehaviour
    {
        internal Animator animator;
        internal Func<bool> starts;
        internal string speedParameter, atStart, atEnd;
        internal float length = 0.5f;
        float time = -1;
        int begun;

        void OnEnable()
        {
            if (starts == null) Begin();
        }

        void Begin()
        {
            time = 0;
            begun = Time.frameCount;
            if (atStart != null) animator.SendMessage(atStart);
        }

        void Update()
        {
            if (starts != null && starts())
            {
                Begin();
            }
            else if (time >= 0 && Time.frameCount > begun)
            {
                time += Time.unscaledDeltaTime * (speedParameter == null ? 1 : animator.GetFloat(speedParameter));
                string message = time >= length ? atEnd : time < 0 ? atStart : null;
                if (message != null)
                {
                    time = -1;
                    animator.SendMessage(message);
                }
            }
        }
    }
}
