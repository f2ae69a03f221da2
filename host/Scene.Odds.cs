using TMPro;
using UnityEngine;

/// <summary>
/// The odds: the FPS overlays on the managers, the cheat with the world, the play-time clock, and
/// what exhibition mode swaps: the demo countdown shows in place of the clock.
/// </summary>
public partial class Scene
{
    partial void AddOdds()
    {
        var managers = named["Managers"];
        managers.AddComponent<ShowFPS>();
        managers.AddComponent<ShowFPSImmediate>();
        managers.AddComponent<FPSGuiDisplay>();
    }

    /// <summary>The clocks in play, and the cheat, which acts on the world's people.</summary>
    partial void AddClocks()
    {
        gameManager.gameObject.AddComponent<CheatManager>();

        var clock = Make("GameTimer", null, Vector3.zero);
        clock.AddComponent<GameTimerText>().textField = clock.AddComponent<TextMeshPro>();

        var demo = Make("DemoTimer", null, Vector3.zero);
        demo.SetActive(false);
        var demoText = demo.AddComponent<DemoTimerText>();
        demoText.timer = demo.AddComponent<TimerSwitchTrigger>();
        demo.AddComponent<TextMeshPro>();
        demoText.teaching = demo.AddComponent<TeachingSwitchEffect>();
        demoText.textWithTag = "Demo ends in <seconds> s";

        var toggler = Add<ExhibitionModeToggler>("Exhibition");
        toggler.onDuringExhibition = demo;
        toggler.offDuringExhibition = clock;
    }
}
