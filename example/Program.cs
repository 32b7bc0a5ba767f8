// The start: plays the engine's part for the game's scenes and prints, after each step, what changed.
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using UnityStandardAssets.CrossPlatformInput;
using UnityStandardAssets.Utility;

public static class Program
{
    /// <summary>
    /// These are the name and reader pairs Report polls, in the order they were added. Only
    /// PlayLevel adds them, and they keep reading the first flight's objects, so no Report follows
    /// the second Fresh.
    /// </summary>
    static readonly List<(string name, Func<object> read)> watched = new List<(string, Func<object>)>();
    /// <summary>
    /// Holds the last printed text for each watch; Report prints only the watches whose text
    /// differs, so the first Report prints them all.
    /// </summary>
    static readonly Dictionary<string, string> seen = new Dictionary<string, string>();

    /// <summary>
    /// PlayMenu does not reset the engine first, and its objects stay registered until PlayLevel's
    /// Fresh clears them. PlayerPrefs, held in memory, carries over between all three.
    /// </summary>
    public static void Main()
    {
        PlayMenu();
        PlayLevel();
        PlayEffects();
    }

    static void PlayMenu()
    {
        Console.WriteLine("== The menu (scene 0)");
        var menu = new Menu();
        EngineHost.Frame();
        // Keeps the Vector3andSpace object itself, so the later reads see whatever value it holds
        // at that moment.
        var spin = menu.plane.GetComponent<AutoMoveAndRotate>().rotateDegreesPerSecond;
        menu.plane.GetComponent<Rotate>().OnDrag(new PointerEventData());
        Say($"plane dragged: spin {spin.value.z:F1} degrees a second about z");
        // Each Run(1) is 50 frames of 0.02 s.
        for (int i = 0; i < 3; i++)
        {
            EngineHost.Run(1);
            Say($"spin {spin.value.z:F1}, plane turned to {menu.plane.transform.localEulerAngles.z:F0} degrees");
        }
        menu.panel.GetComponent<DisableThisObject>().Off();
        Say($"panel closed: panel shows {menu.panel.activeSelf}, click plays {menu.click.isPlaying}");
        // In the ad stub, a request allows exactly one show, and a show with no request since the
        // last one makes the listener hear "failed".
        menu.videos.ShowVideo();
        Say($"video watched: CompletedLevels {PlayerPrefs.GetInt("CompletedLevels")}, scene asked for: {SceneManager.requestedScene}");
        menu.videos.ShowVideo();
        Say($"shown again with no new fetch: CompletedLevels {PlayerPrefs.GetInt("CompletedLevels")}");
    }

    /// <summary>
    /// Reset clears the objects, coroutines, invokes, clock, time scale, input, virtual axes and
    /// requested scene. It does not touch ObjectivesManager's statics or PlayerPrefs. The single
    /// frame after building runs every Start before the caller looks.
    /// </summary>
    static Level Fresh()
    {
        EngineHost.Reset();
        var level = new Level();
        EngineHost.Frame();
        return level;
    }

    static void PlayEffects()
    {
        Console.WriteLine("== The level's effects and input");
        var level = Fresh();
        var alarm = level.emergency.alarmImage;
        // Each 0.8 s run is 40 frames, giving three alpha samples before the alarm is stopped.
        for (int i = 0; i < 3; i++)
        {
            EngineHost.Run(0.8f);
            Say($"alarm alpha {alarm.GetComponent<Image>().color.a}");
        }
        alarm.GetComponent<AnimateAlarm>().StopAlarmAnimation();
        EngineHost.Run(1.6f);
        Say($"alarm stopped: shows {alarm.activeSelf}, alpha {alarm.GetComponent<Image>().color.a}");

        level = Fresh();
        var cameras = level.cameraSwitch;
        Func<string> switchState = () => $"camera 1 {cameras.camer1.activeSelf}, camera 2 {cameras.camer2.activeSelf}, "
            + $"fadeIn {cameras.imageAnim.GetBool("fadeIn")}, fadeOut {cameras.imageAnim.GetBool("fadeOut")}";
        Say("camera switch: " + switchState());
        // Each wait is added to the clock. The 0.02 s step is exactly one frame, and 8.98 s brings
        // the total waited to 20 s.
        foreach (var wait in new[] { 10, 1, 0.02f, 8.98f, 1 })
        {
            EngineHost.Run(wait);
            Say("camera switch: " + switchState());
        }

        level = Fresh();
        var fade = level.fade;
        Func<string> fadeState = () => $"screen fade shows {fade.gameObject.activeSelf}, "
            + $"fadeIn {fade.imageAnim.GetBool("fadeIn")}, fadeOut {fade.imageAnim.GetBool("fadeOut")}";
        Say(fadeState());
        // The 0.28 s run is 14 frames, and the Frame call after it adds one more.
        EngineHost.Run(0.28f);
        Say(fadeState());
        EngineHost.Frame();
        Say(fadeState());
        // Showing the object again gives its scripts OnEnable once more, which this line makes
        // visible.
        fade.gameObject.SetActive(true);
        Say("shown again: " + fadeState());

        level = Fresh();
        var touchStick = level.touchStick;
        Func<string> axes = () => $"knob {touchStick.transform.position}, H1 {CrossPlatformInputManager.GetAxis("H1"):F2}, V1 {CrossPlatformInputManager.GetAxis("V1"):F2}";
        // Drags a little up and right, far to the right, then straight down, and reads the H1 and
        // V1 axes after each.
        foreach (var (x, y) in new[] { (150, 130), (400, 100), (100, 0) })
        {
            touchStick.OnDrag(new PointerEventData { position = new Vector2(x, y) });
            Say($"touch stick dragged to ({x}, {y}): {axes()}");
        }
        touchStick.OnPointerUp(new PointerEventData());
        Say("touch stick released: " + axes());
        EngineHost.Run(20);
        Say($"damaged plane: fire {string.Join(", ", level.tilt.fire.Select(f => f.activeSelf))}, tilt z {level.tilt.transform.localRotation.z:F3}");
        touchStick.OnDrag(new PointerEventData { position = new Vector2(150, 100) });
        EngineHost.Run(20);
        Say($"damaged plane with the stick held: tilt z {level.tilt.transform.localRotation.z:F3}");
        touchStick.OnPointerUp(new PointerEventData());
        touchStick.forceInputPositive = true;
        touchStick.OnPointerUp(new PointerEventData());
        Say("force input positive, released: " + axes());

        level = Fresh();
        var stick = level.stick;
        Func<string> knob = () => $"knob {stick.transform.position}, GetPosition {stick.GetPosition()}";
        foreach (var (x, y, held) in new[] { (5, 5, true), (6, 0, true), (6, 0, false), (0, 0, true), (2, 1, true), (6, 0, true), (6, 0, false) })
        {
            Input.mousePosition = new Vector3(x, y, 0);
            Input.mouseHeld = held;
            EngineHost.Frame();
            Say($"desktop mouse {(held ? "held" : "released")} at ({x}, {y}): {knob()}");
        }
        // From here on the platform is reported as Android; the next Fresh sets it back to
        // LinuxPlayer.
        Application.platform = RuntimePlatform.Android;
        // One touch per frame: finger 0 and finger 1 take turns, finger 1 is cancelled and then
        // moves again, and a new finger 1 ends the sequence.
        foreach (var (finger, x, y, phase) in new[] { (0, 5, 5, TouchPhase.Began), (0, 2, 0, TouchPhase.Moved),
            (1, 0, 0, TouchPhase.Began), (1, 2, 2, TouchPhase.Moved), (0, -2, 0, TouchPhase.Moved), (1, 2, 2, TouchPhase.Canceled), (1, 3, 3, TouchPhase.Moved),
            (1, 0, 0, TouchPhase.Began), (1, 2, 2, TouchPhase.Moved), (1, 2, 2, TouchPhase.Ended) })
        {
            Input.touches = new[] { new Touch { fingerId = finger, position = new Vector2(x, y), phase = phase } };
            EngineHost.Frame();
            Say($"phone, finger {finger} {phase} at ({x}, {y}): {knob()}");
        }

        level = Fresh();
        var source = level.thunder.GetComponent<AudioSource>();
        for (int i = 0; i < 8; i++)
        {
            Say($"thunder plays {source.playing.name}, light intensity {level.thunder.light.intensity:F2}");
            EngineHost.Run(1);
        }
    }

    /// <summary>
    /// Prefixes the scaled clock in six characters with two decimals, so 1.5 s prints as "  1.50
    /// s".
    /// </summary>
    static void Say(string text) => Console.WriteLine($"{Time.time,6:F2} s  {text}");

    static void PlayLevel()
    {
        Console.WriteLine("== The level (scene 1)");
        var level = Fresh();
        var e = level.emergency;
        var controls = level.controls;
        var plane = level.plane;
        // These are static fields, so Fresh leaves them as they are.
        Watch("objectives", () => ObjectivesManager.objectiveCounter);
        Watch("level failed", () => ObjectivesManager.levelFailed);
        Watch("time scale", () => Time.timeScale);
        Watch("ring sound", () => level.soundManager.ringSound.isPlaying ? "plays" : "silent");
        Watch("button sound", () => level.soundManager.buttonSound.isPlaying ? "plays" : "silent");
        // Reads activeSelf, the object's own flag, so a child under a hidden parent still reads
        // "shows".
        foreach (var part in level.ring.Concat(new[] { level.rings, level.checkpoint, level.boundary, level.ui.radar, level.ui.altitude,
            level.ui.distance, level.ui.outOfRouteText, level.ui.ejectPassengerButton, level.ui.ejectCockpitButton, e.alarmImage,
            controls.controls, controls.joyStick, controls.tilt, controls.brakeButton, controls.landingGearButton,
            plane.GetComponent<LandingCheck>().landingGear, e.mainCamera, e.emergencySystemBlast, e.backParachute, e.parachute1,
            e.parachute2, e.parachute1JetBoost, e.parachute2JetBoost, e.cockpitSeat, e.cockPitParticles, e.cockpitParachute }))
            Watch(part.name, () => part.activeSelf ? "shows" : "hidden");
        foreach (var camera in new[] { e.emergencySystemCloseCamera, e.emergencySystemCockpitCamera })
            Watch(camera.gameObject.name, () => camera.enabled ? "on" : "off");
        Watch("plane tag", () => plane.tag);
        Watch("plane damage", () => plane.GetComponent<PlaneDamage>().enabled);
        Watch("autopilot", () => plane.GetComponent<AutoMoveAndRotate>().enabled);
        Watch("plane drag", () => plane.GetComponent<Rigidbody>().drag);
        Watch("back part", () => Leaves(e.emergencySystemBackPart));
        // Counts how many of the four back-part children have a convex MeshCollider. A child with
        // no MeshCollider gives null, and null == true is false.
        Watch("back part convex colliders", () => Enumerable.Range(0, 4)
            .Count(i => e.emergencySystemBackPart.transform.GetChild(i).GetComponent<MeshCollider>()?.convex == true));
        Watch("capsule", () => Leaves(e.emergencySystemCapsule));
        Watch("capsule collider", () => e.emergencySystemCapsule.GetComponent<CapsuleCollider>() != null);
        Watch("capsule drag", () => e.emergencySystemCapsule.GetComponent<Rigidbody>()?.drag);
        Watch("cockpit", () => Leaves(e.Cockpit));
        Watch("cockpit drag", () => e.Cockpit.GetComponent<Rigidbody>()?.drag);
        Watch("seat collider", () => e.cockpitSeat.GetComponent<BoxCollider>() != null);
        Watch("seat mesh", () => e.cockpitSeat.GetComponent<MeshRenderer>().enabled);

        // seen is still empty here, so this line prints every watch.
        Report("scene loaded");
        foreach (var ring in level.ring)
        {
            level.Enter(ring);
            Report("through " + ring.name);
        }
        level.Enter(level.checkpoint);
        Report("through the checkpoint");

        // Press runs one frame before reporting, so Update, invokes and coroutines have a chance
        // to react to the call.
        controls.ShowBrakeButton();
        controls.ShowLandingGearButton();
        Press("brake and landing-gear buttons shown");
        controls.HitLandingGear();
        Press("landing gear hit");
        controls.HitBrake();
        Press("brake hit");
        controls.ChangeControls();
        Press("controls changed");
        EngineHost.Run(0.5f);
        controls.ChangeControls();
        Press("controls changed again");
        controls.HideBrakeButton();
        controls.HideLandingGearButton();
        Press("brake and landing-gear buttons hidden");

        level.Exit(level.boundary);
        Report("leaves the route");
        level.Stay(level.boundary);
        Report("stays inside the route");

        level.Enter(level.engineZone);
        Report("engine-failure zone: the engine fails");
        level.Enter(level.engineZone);
        Report("engine-failure zone again");
        plane.transform.position = new Vector3(0, 300, 600); // the plane glides down
        level.Enter(level.ejectZone);
        Report($"eject zone at height {plane.GetComponent<UnityStandardAssets.Vehicles.Aeroplane.AeroplaneController>().Altitude:F0}");

        e.EjectPassengers();
        Press("eject-passenger button");
        EngineHost.Run(1);
        Report("1 s later");
        EngineHost.Run(2);
        Report("2 s later");
        EngineHost.Run(2);
        Report("2 s later");
        e.EjectCockpitPilot();
        Press("eject-cockpit button");
        EngineHost.Run(3);
        Report("3 s later");

        level.Exit(level.ejectZone);
        Report("leaves the eject zone (the untagged plane sets off no trigger)");
        plane.transform.position = new Vector3(0, 90, 800);
        EngineHost.Frame();
        Report("plane under altitude 100");
        // Runs at most 5000 frames, which is 100 s at time scale 1 because each frame lasts 0.02 s
        // times the time scale. It stops as soon as parachute 1 is hidden.
        RunUntil(() => !e.parachute1.activeSelf);
        Report("the capsule lands");
        Console.WriteLine($"level failed: {ObjectivesManager.levelFailed}, objectives: {ObjectivesManager.objectiveCounter}");

        Console.WriteLine("== Another flight: through the eject zone without ejecting");
        // The second flight starts with whatever ObjectivesManager values the first one left,
        // because Fresh does not reset them.
        level = Fresh();
        level.Enter(level.ejectZone);
        level.Exit(level.ejectZone);
        Say($"left the eject zone: eject buttons show {level.ui.ejectPassengerButton.activeSelf}, level failed {ObjectivesManager.levelFailed}");
        level.plane.transform.position = new Vector3(0, 90, 0);
        EngineHost.Frame();
        Say($"plane under altitude 100: level failed {ObjectivesManager.levelFailed}");
    }

    /// <summary>
    /// A part whose parent is null has been detached from the plane, so its world height is shown.
    /// </summary>
    static object Leaves(GameObject part) =>
        part.transform.parent == null ? $"left the plane, height {part.transform.position.y:F0}" : "on the plane";

    static void Watch(string name, Func<object> read) => watched.Add((name, read));

    static void Press(string button)
    {
        EngineHost.Frame();
        Report(button);
    }

    /// <summary>
    /// done is checked before each frame, so if it already holds, no frame runs.
    /// </summary>
    static void RunUntil(Func<bool> done)
    {
        for (int frame = 0; frame < 5000 && !done(); frame++) EngineHost.Frame();
    }

    /// <summary>
    /// bool becomes yes or no, null becomes none, and anything else uses ToString. Only watches
    /// whose text changed since their last printing are listed.
    /// </summary>
    static void Report(string step)
    {
        var changes = new List<string>();
        foreach (var (name, read) in watched)
        {
            string value = read() switch { true => "yes", false => "no", null => "none", var v => v.ToString() };
            if (seen.TryGetValue(name, out var before) && before == value) continue;
            seen[name] = value;
            changes.Add($"{name} {value}");
        }
        Console.WriteLine($"{step}: {(changes.Count == 0 ? "nothing changed" : string.Join(", ", changes))}");
    }
}
