// The start: plays the engine's part for the game's scenes and prints, after each step, what changed.
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityStandardAssets.Utility;

public static class Program
{
    static readonly List<(string name, Func<object> read)> watched = new List<(string, Func<object>)>();
    static readonly Dictionary<string, string> seen = new Dictionary<string, string>();

    public static void Main()
    {
        PlayLevel();
    }

    static void PlayLevel()
    {
        Console.WriteLine("== The level");
        var level = new Level();
        var e = level.emergency;
        var controls = level.controls;
        var plane = level.plane;
        Watch("objectives", () => ObjectivesManager.objectiveCounter);
        Watch("level failed", () => ObjectivesManager.levelFailed);
        Watch("time scale", () => Time.timeScale);
        Watch("ring sound", () => level.soundManager.ringSound.isPlaying ? "plays" : "silent");
        Watch("button sound", () => level.soundManager.buttonSound.isPlaying ? "plays" : "silent");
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
        Watch("back part convex colliders", () => Enumerable.Range(0, 4)
            .Count(i => e.emergencySystemBackPart.transform.GetChild(i).GetComponent<MeshCollider>()?.convex == true));
        Watch("capsule", () => Leaves(e.emergencySystemCapsule));
        Watch("capsule collider", () => e.emergencySystemCapsule.GetComponent<CapsuleCollider>() != null);
        Watch("capsule drag", () => e.emergencySystemCapsule.GetComponent<Rigidbody>()?.drag);
        Watch("cockpit", () => Leaves(e.Cockpit));
        Watch("cockpit drag", () => e.Cockpit.GetComponent<Rigidbody>()?.drag);
        Watch("seat collider", () => e.cockpitSeat.GetComponent<BoxCollider>() != null);
        Watch("seat mesh", () => e.cockpitSeat.GetComponent<MeshRenderer>().enabled);

        EngineHost.Frame();
        Report("scene loaded");
        foreach (var ring in level.ring)
        {
            level.Enter(ring);
            Report("through " + ring.name);
        }
        level.Enter(level.checkpoint);
        Report("through the checkpoint");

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
        Report("leaves the eject zone");
        plane.transform.position = new Vector3(0, 90, 800);
        EngineHost.Frame();
        Report("plane under altitude 100");
        RunUntil(() => !e.parachute1.activeSelf);
        Report("the capsule lands");
        Console.WriteLine($"level failed: {ObjectivesManager.levelFailed}, objectives: {ObjectivesManager.objectiveCounter}");
    }

    static object Leaves(GameObject part) =>
        part.transform.parent == null ? $"left the plane, height {part.transform.position.y:F0}" : "on the plane";

    static void Watch(string name, Func<object> read) => watched.Add((name, read));

    static void Press(string button)
    {
        EngineHost.Frame();
        Report(button);
    }

    static void RunUntil(Func<bool> done)
    {
        for (int frame = 0; frame < 5000 && !done(); frame++) EngineHost.Frame();
    }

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
