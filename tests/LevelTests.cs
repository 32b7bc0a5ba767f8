/*
 * Checks the level's objective, failure and ejection rules on a freshly built Level, stepped one
 * frame in the constructor. Trigger zones are driven through level.Enter, Exit and Stay or through
 * SendMessage, and results are read from the static ObjectivesManager.objectiveCounter and
 * levelFailed, which each test expects to begin at 0 and false. The ejection tests call
 * EmergencySystem's eject methods and then step frames or seconds, checking at each stage the time
 * scale, cameras, detached parts, parachutes, colliders and drag. The last test drives the
 * controls panel's show, hide, hit and swap methods.
 */
using UnityEngine;
using UnityStandardAssets.Utility;
using Xunit;

public class LevelTests : SceneTest
{
    /// <summary>
    /// A new Level per test, since xUnit builds a new class instance for each test.
    /// </summary>
    readonly Level level;
    /// <summary>
    /// Shorthand for the emergency system the ejection tests use.
    /// </summary>
    EmergencySystem emergency => level.emergency;

    public LevelTests()
    {
        level = new Level();
        EngineHost.Frame();
    }

    [Fact]
    public void PlaneThroughRingCountsItAndShowsTheNext()
    {
        // A collider other than the one Level.Enter sends; OnTriggerEnter from it leaves the ring
        // up and the counter at 0.
        var stranger = Level.Make("Stranger", level.root).AddComponent<BoxCollider>();
        level.ring[0].SendMessage("OnTriggerEnter", stranger);
        Assert.True(level.ring[0].activeSelf);
        Assert.Equal(0, ObjectivesManager.objectiveCounter);

        // Entering plays the ring sound, counts one objective, hides this ring and shows the next.
        level.Enter(level.ring[0]);
        Assert.True(level.soundManager.ringSound.isPlaying);
        Assert.Equal(1, ObjectivesManager.objectiveCounter);
        Assert.False(level.ring[0].activeSelf);
        Assert.True(level.ring[1].activeSelf);
    }

    [Fact]
    public void CheckpointCountsAndHides_OneTaggedFailedAlsoFailsTheLevel()
    {
        // Shown before each entry, since each entry hides it again.
        level.checkpoint.SetActive(true);
        level.Enter(level.checkpoint);
        Assert.Equal(1, ObjectivesManager.objectiveCounter);
        Assert.False(level.checkpoint.activeSelf);
        Assert.False(ObjectivesManager.levelFailed);

        // Tagged Failed, an entry fails the level as well as hiding the checkpoint.
        level.checkpoint.tag = "Failed";
        level.checkpoint.SetActive(true);
        level.Enter(level.checkpoint);
        Assert.True(ObjectivesManager.levelFailed);
        Assert.False(level.checkpoint.activeSelf);
    }

    [Fact]
    public void LeavingTheRouteShowsTheWarningUntilThePlaneIsBackInside()
    {
        // Leaving shows the warning; staying inside or entering again hides it.
        level.Exit(level.boundary);
        Assert.True(level.ui.outOfRouteText.activeSelf);
        level.Stay(level.boundary);
        Assert.False(level.ui.outOfRouteText.activeSelf);
        level.Exit(level.boundary);
        level.Enter(level.boundary);
        Assert.False(level.ui.outOfRouteText.activeSelf);
    }

    [Fact]
    public void EngineFailsOnTheFirstEntryOnly()
    {
        // The first entry hides the rings and the boundary, turns on AutoMoveAndRotate and counts
        // one objective.
        level.Enter(level.engineZone);
        Assert.False(level.rings.activeSelf);
        Assert.False(level.boundary.activeSelf);
        Assert.True(level.plane.GetComponent<AutoMoveAndRotate>().enabled);
        Assert.Equal(1, ObjectivesManager.objectiveCounter);

        // With the rings shown again, a second entry changes nothing, so the zone acts once.
        level.rings.SetActive(true);
        level.Enter(level.engineZone);
        Assert.True(level.rings.activeSelf);
        Assert.Equal(1, ObjectivesManager.objectiveCounter);
    }

    [Fact]
    public void EjectZoneShowsTheButtons_LeavingItWithoutEjectingFailsUnder100()
    {
        // Entering shows both eject buttons and counts one objective.
        level.Enter(level.ejectZone);
        Assert.True(level.ui.ejectPassengerButton.activeSelf);
        Assert.True(level.ui.ejectCockpitButton.activeSelf);
        Assert.Equal(1, ObjectivesManager.objectiveCounter);

        // Leaving hides them and starts a height check: at 101 the level stands, at 99 it fails.
        level.Exit(level.ejectZone);
        Assert.False(level.ui.ejectPassengerButton.activeSelf);
        Assert.False(level.ui.ejectCockpitButton.activeSelf);
        level.plane.transform.position = new Vector3(0, 101, 0);
        EngineHost.Frame();
        Assert.False(ObjectivesManager.levelFailed);
        level.plane.transform.position = new Vector3(0, 99, 0);
        EngineHost.Frame();
        Assert.True(ObjectivesManager.levelFailed);
    }

    [Fact]
    public void PassengerEjectionBlowsTheBackOffAndLandsTheCapsule()
    {
        var capsule = emergency.emergencySystemCapsule;
        var backPart = emergency.emergencySystemBackPart;
        // One frame after the passenger eject: time slowed to 0.6, HUD, controls and main camera
        // off, close camera on, plane untagged with PlaneDamage off, blast shown, and the back
        // part detached and pushed to negative z and positive x.
        emergency.EjectPassengers();
        EngineHost.Frame();
        Assert.Equal(0.6f, Time.timeScale);
        Assert.False(level.ui.radar.activeSelf || level.ui.altitude.activeSelf || level.ui.distance.activeSelf);
        Assert.False(level.controls.controls.activeSelf);
        Assert.False(emergency.mainCamera.activeSelf);
        Assert.True(emergency.emergencySystemCloseCamera.enabled);
        Assert.Equal("Untagged", level.plane.tag);
        Assert.False(level.plane.GetComponent<PlaneDamage>().enabled);
        Assert.True(emergency.emergencySystemBlast.activeSelf);
        Assert.Null(backPart.transform.parent);
        Assert.True(backPart.transform.position.z < 0 && backPart.transform.position.x > 0);

        // By 1 s the capsule is detached under its back parachute and below 500.
        EngineHost.Run(1);
        Assert.Null(capsule.transform.parent);
        Assert.True(emergency.backParachute.activeSelf);
        Assert.True(capsule.transform.position.y < 500);

        // By 3 s the back part's first four children have convex mesh colliders, and the capsule
        // has a capsule collider.
        EngineHost.Run(2);
        for (int i = 0; i < 4; i++) Assert.True(backPart.transform.GetChild(i).GetComponent<MeshCollider>().convex);
        Assert.NotNull(capsule.GetComponent<CapsuleCollider>());

        // By 5 s the two main parachutes replace the back one, and time runs at normal speed.
        EngineHost.Run(2);
        Assert.True(emergency.parachute1.activeSelf && emergency.parachute2.activeSelf);
        Assert.False(emergency.backParachute.activeSelf);
        Assert.Equal(1f, Time.timeScale);

        while (capsule.transform.position.y >= 70) EngineHost.Frame();
        // Once the capsule is below 70, one frame more fires both jet boosts and sets drag to 4,
        // with nothing counted yet.
        EngineHost.Frame();
        Assert.True(emergency.parachute1JetBoost.activeSelf && emergency.parachute2JetBoost.activeSelf);
        Assert.Equal(4f, capsule.GetComponent<Rigidbody>().drag);
        Assert.Equal(0, ObjectivesManager.objectiveCounter);

        while (capsule.transform.position.y >= 40) EngineHost.Frame();
        // Below 40, one frame more counts the landing and takes both parachutes down.
        EngineHost.Frame();
        Assert.Equal(1, ObjectivesManager.objectiveCounter);
        Assert.False(emergency.parachute1.activeSelf || emergency.parachute2.activeSelf);

        emergency.LevelFailedCheck(); // the pilot is still aboard
        // At 50, below the check's height, the level fails.
        level.plane.transform.position = new Vector3(0, 50, 0);
        EngineHost.Frame();
        Assert.True(ObjectivesManager.levelFailed);
    }

    [Fact]
    public void PilotEjectedBeforeThePassengersFailsTheLevel()
    {
        // Ejecting the pilot first fails the level at once; the cockpit stays on the plane and its
        // seat stays hidden.
        emergency.EjectCockpitPilot();
        EngineHost.Frame();
        Assert.True(ObjectivesManager.levelFailed);
        Assert.Same(level.plane.transform, emergency.Cockpit.transform.parent);
        Assert.False(emergency.cockpitSeat.activeSelf);
    }

    [Fact]
    public void PilotEjectedAfterThePassengersParachutesDown_AndTheLevelStands()
    {
        var cockpit = emergency.Cockpit;
        level.Enter(level.ejectZone);
        emergency.EjectPassengers();
        EngineHost.Run(1);
        // After the passengers, the pilot's eject turns off the alarm, switches to the cockpit
        // camera, detaches the cockpit and shows the seat and particles, with the cockpit above
        // 500.
        emergency.EjectCockpitPilot();
        EngineHost.Frame();
        Assert.False(emergency.alarmImage.activeSelf);
        Assert.True(emergency.emergencySystemCockpitCamera.enabled);
        Assert.Null(cockpit.transform.parent);
        Assert.True(emergency.cockpitSeat.activeSelf && emergency.cockPitParticles.activeSelf);
        Assert.True(cockpit.transform.position.y > 500);

        // By 3 s the cockpit parachute is out, the seat has a box collider and a hidden renderer,
        // and the cockpit's drag is 0.1.
        EngineHost.Run(3);
        Assert.True(emergency.cockpitParachute.activeSelf);
        Assert.NotNull(emergency.cockpitSeat.GetComponent<BoxCollider>());
        Assert.False(emergency.cockpitSeat.GetComponent<MeshRenderer>().enabled);
        Assert.Equal(0.1f, cockpit.GetComponent<Rigidbody>().drag);

        emergency.LevelFailedCheck(); // what leaving the eject zone starts
        // With the pilot out, the plane at 50 for a second no longer fails the level.
        level.plane.transform.position = new Vector3(0, 50, 0);
        EngineHost.Run(1);
        Assert.False(ObjectivesManager.levelFailed);
    }

    [Fact]
    public void ControlsShowAndHide_ReachThePlane_AndSwapModes()
    {
        var controls = level.controls;
        // Each button shows and hides on its own pair of calls; HidControls and ShowControls
        // switch the whole panel.
        controls.ShowBrakeButton();
        controls.ShowLandingGearButton();
        Assert.True(controls.brakeButton.activeSelf && controls.landingGearButton.activeSelf);
        controls.HideBrakeButton();
        controls.HideLandingGearButton();
        controls.HidControls();
        Assert.False(controls.brakeButton.activeSelf || controls.landingGearButton.activeSelf || controls.controls.activeSelf);
        controls.ShowControls();
        Assert.True(controls.controls.activeSelf);

        // HitLandingGear shows the gear on the plane's LandingCheck, and HitBrake sets the plane's
        // drag to 1.
        controls.HitLandingGear();
        controls.HitBrake();
        Assert.True(level.plane.GetComponent<LandingCheck>().landingGear.activeSelf);
        Assert.Equal(1f, level.plane.GetComponent<Rigidbody>().drag);

        // A swap plays the button sound and flips between joystick and tilt.
        controls.ChangeControls();
        Assert.True(level.soundManager.buttonSound.isPlaying);
        Assert.False(controls.joyStick.activeSelf);
        Assert.True(controls.tilt.activeSelf);
        controls.ChangeControls();
        Assert.True(controls.joyStick.activeSelf);
        Assert.False(controls.tilt.activeSelf);
        // With both hidden, a swap shows neither.
        controls.joyStick.SetActive(false);
        controls.ChangeControls();
        Assert.False(controls.joyStick.activeSelf || controls.tilt.activeSelf);
    }
}
