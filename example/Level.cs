/*
 * Builds the level's scene in code, wired the way the engine would load it from the editor. Every
 * object hangs under one root, which stays inactive while the plane, the emergency-system parts,
 * the HUD, sounds, controls, rings, trigger zones, effects and joysticks are made and their script
 * fields filled. Switching the root on at the end wakes every script at once with its references
 * already set, and the next EngineHost.Frame runs Start. Enter, Stay and Exit take the place of
 * the physics engine: they send a trigger message carrying the plane's collider and then run one
 * frame.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityStandardAssets.Utility;
using UnityStandardAssets.Vehicles.Aeroplane;

// The level's scene as the engine would load it: its objects, wired as in the inspector. The scene
// wakes (Awake, OnEnable) once all of it is wired; Start comes with the first frame.
public class Level
{
    public readonly GameObject root = new GameObject("Level");
    public readonly GameObject plane;
    public readonly Collider planeCollider;
    public readonly GameObject rings;
    public readonly GameObject[] ring = new GameObject[3];
    public readonly GameObject checkpoint, boundary, engineZone, ejectZone;
    public readonly SoundManager soundManager;
    public readonly EmergencySystem emergency;
    public readonly UIManager ui;
    public readonly ControlsManager controls;
    public readonly AnimateCamera cameraSwitch;
    public readonly Fading fade;
    public readonly InvectorJoystick touchStick;
    public readonly JoyStick stick;
    public readonly PlayRandomThunderSound thunder;
    public readonly RotatePlaneRandomly tilt;

    public Level()
    {
        // AddComponent wakes a script only on an object that is active in the hierarchy. With the
        // root off, no Awake or OnEnable runs before the lines below fill in its fields.
        root.SetActive(false);
        plane = Make("Plane", root);
        plane.tag = "Player";
        // This collider is the argument of every trigger message Touch sends, so each zone sees
        // the plane as what entered it.
        planeCollider = plane.AddComponent<BoxCollider>();
        plane.transform.position = new Vector3(0, 500, 0);
        plane.AddComponent<Rigidbody>().useGravity = false; // the plane's lift holds it up
        plane.AddComponent<AeroplaneController>();
        plane.AddComponent<PlaneDamage>();
        plane.AddComponent<LandingCheck>().landingGear = Make("Landing gear", plane, false);
        var autopilot = plane.AddComponent<AutoMoveAndRotate>();
        autopilot.rotateDegreesPerSecond.value = new Vector3(0, 5, 0);
        // Once something enables it, it turns the plane about y at 5 degrees a second; Program
        // watches this flag.
        autopilot.enabled = false;

        emergency = plane.AddComponent<EmergencySystem>();
        var capsule = emergency.emergencySystemCapsule = Make("Capsule", plane);
        emergency.parachute1 = Make("Parachute 1", capsule, false);
        emergency.parachute2 = Make("Parachute 2", capsule, false);
        emergency.parachute1JetBoost = Make("Jet boost 1", capsule, false);
        emergency.parachute2JetBoost = Make("Jet boost 2", capsule, false);
        emergency.backParachute = Make("Back parachute", capsule, false);
        emergency.emergencySystemBlast = Make("Blast", plane, false);
        emergency.emergencySystemBackPart = Make("Back part", plane);
        // There must be exactly four children, because Program's convex-collider watch reads
        // GetChild(0) to GetChild(3) and a missing child would throw.
        for (int i = 1; i <= 4; i++) Make("Back part " + i, emergency.emergencySystemBackPart);
        var cockpit = emergency.Cockpit = Make("Cockpit", plane);
        emergency.cockpitSeat = Make("Seat", cockpit, false);
        // Program reads the seat renderer's enabled flag, so the seat needs one; without it
        // GetComponent gives null and that read throws.
        emergency.cockpitSeat.AddComponent<MeshRenderer>();
        emergency.cockpitParachute = Make("Pilot parachute", cockpit, false);
        emergency.cockPitParticles = Make("Particles", cockpit, false);
        emergency.mainCamera = Make("Main camera", root);
        emergency.mainCamera.AddComponent<Camera>();
        // The three emergency cameras exist but start switched off.
        emergency.emergencySystemFollowCamera = CameraOff("Follow camera");
        emergency.emergencySystemCloseCamera = CameraOff("Close camera");
        emergency.emergencySystemCockpitCamera = CameraOff("Cockpit camera");

        var hud = Make("HUD", root);
        ui = emergency.uImanager = hud.AddComponent<UIManager>();
        ui.radar = Make("Radar", hud);
        ui.altitude = Make("Altitude", hud);
        ui.distance = Make("Distance", hud);
        ui.outOfRouteText = Make("Out-of-route text", hud, false);
        ui.ejectCockpitButton = Make("Eject-cockpit button", hud, false);
        ui.ejectPassengerButton = Make("Eject-passenger button", hud, false);
        emergency.alarmImage = Make("Alarm image", hud);
        emergency.alarmImage.AddComponent<Image>();

        var sounds = Make("SoundManager", root);
        soundManager = sounds.AddComponent<SoundManager>();
        soundManager.ringSound = Sound(sounds, "ring", 1);
        soundManager.buttonSound = Sound(sounds, "button", 0.2f);

        controls = emergency.controlsManager = Make("ControlsManager", root).AddComponent<ControlsManager>();
        controls.controls = Make("Controls", hud);
        controls.joyStick = Make("Joystick", controls.controls);
        controls.tilt = Make("Tilt", controls.controls, false);
        controls.brakeButton = Make("Brake button", hud, false);
        controls.landingGearButton = Make("Landing-gear button", hud, false);
        controls.soundManager = soundManager;

        rings = Make("Rings", root);
        // The checkpoint starts hidden, and Touch only reaches objects that are active in the
        // hierarchy, so entering it has no effect until something shows it.
        checkpoint = Zone("Checkpoint", false);
        checkpoint.AddComponent<CheckPointTrigger>();
        // The loop counts down so that ring[i + 1] already exists when ring i is given its next
        // target; counting up would hand each ring a null. Traced: i = 2 points at the checkpoint,
        // i = 1 at Ring 3, and i = 0 at Ring 2. Only Ring 1 (i == 0) starts active.
        for (int i = ring.Length - 1; i >= 0; i--)
        {
            ring[i] = Zone("Ring " + (i + 1), i == 0, rings);
            var target = ring[i].AddComponent<ActiveNextTargetRing>();
            target.soundManager = soundManager;
            target.nextTargetRing = i + 1 < ring.Length ? ring[i + 1] : checkpoint;
        }
        boundary = Zone("Boundary");
        boundary.AddComponent<CheckRangeLimit>().uIManager = ui;
        engineZone = Zone("Engine-failure zone");
        ejectZone = Zone("Eject zone");
        // Apart from their names, this tag is the only difference between the eject zone and the
        // engine-failure zone, since both get the same FailPlaneEngine wiring below.
        ejectZone.tag = "Eject";
        foreach (var zone in new[] { engineZone, ejectZone })
        {
            var failure = zone.AddComponent<FailPlaneEngine>();
            failure.rings = rings;
            failure.boundry = boundary;
            failure.uIManager = ui;
            failure.plane = plane;
        }

        emergency.alarmImage.AddComponent<AnimateAlarm>();
        cameraSwitch = Make("Camera switch", root).AddComponent<AnimateCamera>();
        cameraSwitch.camer1 = Make("Camera 1", root);
        cameraSwitch.camer2 = Make("Camera 2", root, false);
        cameraSwitch.imageAnim = Make("Camera fade image", hud).AddComponent<Animator>();
        var screenFade = Make("Screen fade", hud);
        screenFade.AddComponent<Image>();
        fade = screenFade.AddComponent<Fading>();
        fade.imageAnim = screenFade.AddComponent<Animator>();

        // The touch stick starts at screen point (100, 100). Program drags it from here to (150,
        // 130), (400, 100) and (100, 0).
        controls.joyStick.transform.position = new Vector3(100, 100, 0);
        touchStick = controls.joyStick.AddComponent<InvectorJoystick>();
        touchStick.horizontalAxisName = "H1";
        touchStick.verticalAxisName = "V1";
        // The 3D stick sits 10 units before its own camera, away from the level's triggers.
        var stickCamera = Make("Stick camera", root);
        stickCamera.transform.position = new Vector3(1000, 0, 0);
        stickCamera.AddComponent<Camera>();
        var knob = Make("3D stick", controls.controls);
        knob.transform.position = new Vector3(1000, 0, 10);
        knob.AddComponent<BoxCollider>();
        stick = knob.AddComponent<JoyStick>();
        stick.cameraObject = stickCamera;

        var storm = Make("Thunder", root);
        storm.AddComponent<AudioSource>();
        thunder = storm.AddComponent<PlayRandomThunderSound>();
        thunder.thunderClip = new[] { new AudioClip { name = "thunder 1", length = 2 },
            new AudioClip { name = "thunder 2", length = 3 }, new AudioClip { name = "thunder 3", length = 4 } };
        thunder.light = Make("Lightning", root).AddComponent<Light>();
        thunder.light.intensity = 0;

        var model = Make("Plane model", plane);
        tilt = model.AddComponent<RotatePlaneRandomly>();
        tilt.fire = new[] { Make("Fire 0", model, false), Make("Fire 1", model, false), Make("Fire 2", model, false) };
        // Every script under the root wakes here, child by child and depth first. Each gets Awake,
        // then OnEnable if it is enabled; Start waits for the next frame.
        root.SetActive(true);
    }

    /// <summary>
    /// The object is parented first and its local position zeroed afterwards, because setting a
    /// parent keeps the world position. A child made under the plane at (0, 500, 0) would otherwise
    /// keep local (0, -500, 0) and sit at the world origin. The parent must not be null, and the
    /// active flag is applied last.
    /// </summary>
    public static GameObject Make(string name, GameObject parent, bool active = true)
    {
        var gameObject = new GameObject(name);
        gameObject.transform.parent = parent.transform;
        gameObject.transform.localPosition = Vector3.zero;
        gameObject.SetActive(active);
        return gameObject;
    }

    /// <summary>
    /// A zone hangs directly under the root unless given another parent; its BoxCollider is the
    /// volume the plane is sent into.
    /// </summary>
    GameObject Zone(string name, bool active = true, GameObject parent = null)
    {
        var zone = Make(name, parent ?? root, active);
        zone.AddComponent<BoxCollider>();
        return zone;
    }

    Camera CameraOff(string name)
    {
        var camera = Make(name, root).AddComponent<Camera>();
        camera.enabled = false;
        return camera;
    }

    public static AudioSource Sound(GameObject gameObject, string clip, float length)
    {
        var source = gameObject.AddComponent<AudioSource>();
        source.clip = new AudioClip { name = clip, length = length };
        return source;
    }

    // The plane flies into, stays in or leaves a trigger; the engine hands that on, then a frame runs.
    public void Enter(GameObject trigger) => Touch(trigger, "OnTriggerEnter");
    public void Stay(GameObject trigger) => Touch(trigger, "OnTriggerStay");
    public void Exit(GameObject trigger) => Touch(trigger, "OnTriggerExit");

    /// <summary>
    /// When the trigger is inactive in the hierarchy, SendMessage does nothing, yet the frame still
    /// runs.
    /// </summary>
    void Touch(GameObject trigger, string message)
    {
        trigger.SendMessage(message, planeCollider);
        EngineHost.Frame();
    }
}
