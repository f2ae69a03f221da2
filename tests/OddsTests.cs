/*
 * Checks small gameplay and display behaviours through the TestEngine harness and asserts on GUI
 * labels, transforms, text components and the captured console. Most tests build the scene with
 * StartScene or StartGame and drive it with host commands. Others create bare GameObjects and step
 * EngineLoop directly. One runs the host as a separate mono process and reads its standard output.
 * Settings such as allowCheats and showFPS are changed between steps, so the order of the Play
 * calls matters.
 */
using System.Diagnostics;
using System.IO;
using System.Linq;
using TMPro;
using UnityEngine;
using Xunit;

public class OddsTests : TestEngine
{
    /// <summary>
    /// True only if every brain's activeSelf matches the argument; All also returns true when the
    /// list is empty.
    /// </summary>
    bool PeopleActive(bool active) => GameCollections.Instance.allBrains.All(b => b.gameObject.activeSelf == active);

    [Fact]
    public void CheatKeySetsEveryoneOppositeToTheFirstPersonOnlyWhenAllowedAndOnlyInTheWorld()
    {
        StartScene();
        GameSettings.currentSettings.allowCheats = true;
        Play("press cheat");
        // With cheats allowed on the splash screen, the key must not throw; any line containing
        // "Exception" fails this.
        Assert.Equal(0, CountLines("Exception"));
        GameSettings.currentSettings.allowCheats = false;
        // Three confirms and two frames lead into a new game, as StartGame does.
        Play("press confirm", "press confirm", "press confirm", "frames 2");
        // A second person is needed so that the first person and another one can disagree.
        var other = Object.Instantiate(scene.person.gameObject);
        EngineLoop.RunFrame();
        // The clone is switched off while the first person stays on, so only an "opposite to the
        // first person" rule brings them into line.
        other.SetActive(false);
        Play("press cheat");
        // Even a direct call is expected to leave the first person active while cheats are off.
        CheatManager.Rapture();
        Assert.True(scene.person.gameObject.activeSelf);

        GameSettings.currentSettings.allowCheats = true;
        Play("press cheat");
        // The first person was active, so everyone, including the inactive clone, is switched off.
        Assert.True(PeopleActive(false));
        Play("press cheat");
        // The first person is now inactive, so every person is switched back on.
        Assert.True(PeopleActive(true));
    }

    [Fact]
    public void OverlaysDrawFpsAveragedOverTheirSamplesPlayTimeAndActivePeople()
    {
        scene = Scene.Build();
        host = new HostConsole(scene, System.Console.Out);
        EngineLoop.RunFrame();
        // After one frame, the label at index 2 is expected to read 2.0 ms, which is 500 fps.
        Assert.Equal("2.0 ms (500 fps)", GUI.labels[2]);
        EngineLoop.RunFrames(59);
        Assert.Equal("0.00", GUI.labels[1]);

        Play("press confirm", "press confirm", "press confirm");
        GameSettings.currentSettings.showFPS = true;
        GameSettings.currentSettings.allowCheats = true;
        // Each frame reads 20.0 ms, which is 50 fps, and 150 such frames make 3 s, shown as
        // "0:03". The cheat switches everyone off, so the count reads 0.
        Play("frames 150", "press cheat");

        // ShowFPS: rolling FPS, play time, people switched on; ShowFPSImmediate: instant and average; FPSGuiDisplay.
        Assert.Equal(new[] { "50.00", "0:03", "0", "50.00", "50.00", "20.0 ms (50 fps)" }, GUI.labels);
    }

    [Fact]
    public void ShowFpsDrawsTheRateOnlyWithTheSettingAndTheTimeOnlyInTheWorld()
    {
        StartScene();
        var show = scene.baseManager.GetComponent<ShowFPS>();
        show.enabled = false;
        EngineLoop.RunFrame();
        // This is the baseline label count from the other overlays, taken with ShowFPS switched
        // off.
        int others = GUI.labels.Count;
        show.enabled = true;
        EngineLoop.RunFrame();
        // Enabling the component alone adds no label while the showFPS setting is off.
        Assert.Equal(others, GUI.labels.Count);

        GameSettings.currentSettings.showFPS = true;
        EngineLoop.RunFrame();
        // On the splash screen the setting adds the rate but not the play time.
        Assert.Equal(others + 1, GUI.labels.Count);
    }

    [Fact]
    public void GameTimerShowsHoursMinutesSecondsAndSixtiethsOfPlay()
    {
        StartGame();
        // 3725 s is 1 h, 2 min and 5 s; the 0.52 s left after the frame, times 60, is 31.2, shown
        // as 31.
        scene.gameManager.totalPlayTime = 3725.5f;
        Play("frames 1");
        // 3725.52 s of play.
        Assert.Equal("01:02:05:31", scene.named["GameTimer"].GetComponent<TMP_Text>().text);
    }

    [Fact]
    public void DemoTimerFillsTheWholeSecondsLeftRoundedUp()
    {
        StartGame();
        var demo = scene.named["DemoTimer"];
        demo.SetActive(true);
        var teaching = demo.GetComponent<TeachingSwitchEffect>();
        // With a 60 s demo and 20 ms frames, one frame leaves 59.98 s, which rounds up to 60.
        // Fifty more frames leave 58.98 s, shown as 59.
        Play("frames 1");
        Assert.Equal("Demo ends in 60 s", teaching.textKey);
        Play("frames 50");
        Assert.Equal("Demo ends in 59 s", teaching.textKey);
    }

    [Fact]
    public void ExhibitionModeFromTheHostsCommandLineSwapsItsObjects()
    {
        // Starts the assembly that holds Scene as its own mono process, so -exhibitionMode arrives
        // on a real command line.
        var host = new ProcessStartInfo("mono", "\"" + typeof(Scene).Assembly.Location + "\" -exhibitionMode")
        {
            UseShellExecute = false, RedirectStandardInput = true, RedirectStandardOutput = true, WorkingDirectory = folder,
        };
        string output;
        using (var process = Process.Start(host))
        {
            process.StandardInput.Write("press confirm\npress confirm\npress confirm\nframes 2\nshow DemoTimer\nshow GameTimer\nquit\n");
            // Closing input after "quit" means the host never waits for more lines.
            process.StandardInput.Close();
            // All output is read before WaitForExit, so a full output pipe cannot stall the child.
            output = process.StandardOutput.ReadToEnd();
            process.WaitForExit();
        }
        Assert.Contains("DemoTimer: position (0.00, 0.00, 0.00), active True", output);
        Assert.Contains("GameTimer: position (0.00, 0.00, 0.00), active False", output);

        // Here, in this process and without the flag, the two timers are expected the other way
        // round.
        StartGame();
        Assert.False(scene.named["DemoTimer"].activeSelf);
        Assert.True(scene.named["GameTimer"].activeSelf);
    }

    [Fact]
    public void InstantiatorAddsThePrefabAsAChildAtItsLocalOrTheGivenPosition()
    {
        var prefab = new GameObject("Prefab");
        prefab.transform.position = new Vector3(1, 2, 3);
        var parent = new GameObject("Parent");
        // The parent stays inactive while both Instantiators are configured; they place their
        // copies when it is switched on.
        parent.SetActive(false);
        parent.transform.position = new Vector3(10, 0, 0);
        parent.AddComponent<Instantiator>().prefab = prefab;
        var placed = parent.AddComponent<Instantiator>();
        placed.prefab = prefab;
        placed.overridePosition = true;
        placed.position = new Vector3(0, 5, 0);
        parent.SetActive(true);

        // The first copy keeps its local position: (10,0,0) + (1,2,3) = (11,2,3). The second uses
        // the given one: (10,0,0) + (0,5,0) = (10,5,0).
        Assert.Equal(new Vector3(11, 2, 3), parent.transform.GetChild(0).position);
        Assert.Equal(new Vector3(10, 5, 0), parent.transform.GetChild(1).position);
    }

    [Fact]
    public void CopyPositionFollowsItsTarget()
    {
        var target = new GameObject("Target", typeof(Rigidbody));
        target.GetComponent<Rigidbody>().velocity = new Vector3(1, 0, 0);
        var copy = new GameObject("Copy").AddComponent<CopyPosition>();
        copy.copyThis = target.transform;
        EngineLoop.RunFrames(10);
        Assert.Equal(target.transform.position, copy.transform.position);
        // This shows that the target really moved, so equality at the origin cannot pass the test.
        Assert.True(copy.transform.position.x > 0.1f);
    }

    [Theory]
    [InlineData(typeof(FreezeRotation))]
    [InlineData(typeof(FreezeRotationEditMode))]
    public void FreezeRotationKeepsTheWorldRotationWhileFollowingTheParent(System.Type freeze)
    {
        var parent = new GameObject("Parent");
        var child = new GameObject("Thumb", freeze);
        child.transform.SetParent(parent.transform, false);
        child.transform.localPosition = new Vector3(0, 0, 1);
        // Turning 90° about y carries the local (0,0,1) to the world position (1,0,0), while the
        // frozen rotation stays at identity.
        parent.transform.rotation = Quaternion.Euler(0, 90, 0);
        EngineLoop.RunFrame();
        Assert.True(Quaternion.Angle(Quaternion.identity, child.transform.rotation) < 0.01f);
        Assert.True(Vector3.Distance(new Vector3(1, 0, 0), child.transform.position) < 0.01f);
    }

    [Fact]
    public void ParticleObjectIsDestroyedOnceItsSystemFinishes()
    {
        var go = new GameObject("Puff", typeof(ParticleSystem));
        go.GetComponent<ParticleSystem>().Play();
        go.AddComponent<DestroyOnceParticleFinished>();
        EngineLoop.RunFrames(3);
        // UnityEngine.Object converts to false once it is destroyed, so this checks that the
        // object is still alive.
        Assert.True(go);
        go.GetComponent<ParticleSystem>().Stop();
        EngineLoop.RunFrame();
        Assert.False(go);
    }

    [Theory]
    [InlineData(false, 0.5f)]
    [InlineData(true, 0f)]
    public void CenterOfMassSetsTheOffsetUnlessDefault(bool useDefault, float y)
    {
        var go = new GameObject("Cart", typeof(Rigidbody));
        // The object is inactive while CenterOfMass is configured, so the component sees offset
        // and useDefault when the object is switched on.
        go.SetActive(false);
        var center = go.AddComponent<CenterOfMass>();
        center.offset = new Vector3(0, 0.5f, 0);
        center.useDefault = useDefault;
        go.SetActive(true);
        EngineLoop.RunFrame();
        Assert.Equal(new Vector3(0, y, 0), go.GetComponent<Rigidbody>().centerOfMass);
    }

    [Fact]
    public void RovingTargetJumpsNowAndThenOnTheGroundWithinRange()
    {
        // A fixed seed keeps the jump count repeatable.
        Random.InitState(1);
        // A reed clump seeds the random state, but not every frame.
        new GameObject("Reeds").AddComponent<ReedClump>();
        var target = new GameObject("Roving").AddComponent<RovingTarget>();
        target.Range = 5;
        var spots = Enumerable.Range(0, 2000).Select(i => { EngineLoop.RunFrame(); return target.transform.position; }).Distinct().ToList();
        // Over 2000 frames, 3 to 40 distinct positions mean the target jumps now and then, not
        // every frame.
        Assert.InRange(spots.Count, 3, 40);
        // The first spot is the starting position; every later one must be on y = 0 and within 5
        // on x and z.
        Assert.All(spots.Skip(1), p => Assert.True(p.y == 0 && Mathf.Abs(p.x) <= 5 && Mathf.Abs(p.z) <= 5));
    }
}
