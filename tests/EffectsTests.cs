using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;
using UnityStandardAssets.CrossPlatformInput;
using Xunit;

public class EffectsTests : SceneTest
{
    /// <summary>
    /// A new Level per test, since xUnit builds a new instance of the class for each test.
    /// </summary>
    readonly Level level;

    public EffectsTests()
    {
        level = new Level();
        // The waits in every test are counted from after this one frame.
        EngineHost.Frame();
    }

    /// <summary>
    /// A pointer event at a screen position, so the stick handlers can be called without any
    /// pointer device.
    /// </summary>
    static PointerEventData At(float x, float y) => new PointerEventData { position = new Vector2(x, y) };

    [Fact]
    public void AlarmBlinksUntilStopped()
    {
        var image = level.emergency.alarmImage.GetComponent<Image>();
        // Alpha is sampled every 0.8 s: 0 at 0.8 s and exactly 0.2 at 1.6 s.
        EngineHost.Run(0.8f);
        Assert.Equal(0, image.color.a);
        EngineHost.Run(0.8f);
        Assert.Equal(0.2f, image.color.a);
        EngineHost.Run(0.8f);
        // After the stop call and 1.6 s more, the image object is off and its alpha is back at 0.
        image.GetComponent<AnimateAlarm>().StopAlarmAnimation();
        EngineHost.Run(1.6f);
        Assert.False(image.gameObject.activeSelf);
        Assert.Equal(0, image.color.a);
    }

    [Fact]
    public void CamerasSwapBehindTheFadeEveryTenSeconds()
    {
        var cameras = level.cameraSwitch;
        // A non-zero yaw on the second camera makes its reset to 0 after the swap visible.
        cameras.camer2.transform.localEulerAngles = new Vector3(0, 30, 0);
        EngineHost.Run(9.9f);
        Assert.False(cameras.imageAnim.GetBool("fadeIn"));
        // At 9.9 s no fade has begun; by 10 s fadeIn is set while the first camera is still on.
        EngineHost.Run(0.1f);
        Assert.True(cameras.imageAnim.GetBool("fadeIn"));
        Assert.True(cameras.camer1.activeSelf);
        // One second later the cameras have swapped and fadeOut has replaced fadeIn, for a single
        // frame.
        EngineHost.Run(1);
        Assert.False(cameras.camer1.activeSelf);
        Assert.True(cameras.camer2.activeSelf);
        Assert.Equal(0, cameras.camer2.transform.localEulerAngles.y);
        Assert.False(cameras.imageAnim.GetBool("fadeIn"));
        Assert.True(cameras.imageAnim.GetBool("fadeOut"));
        EngineHost.Frame();
        Assert.False(cameras.imageAnim.GetBool("fadeOut"));
    }

    [Fact]
    public void ScreenFadePlaysEachTimeItIsShown()
    {
        var animator = level.fade.imageAnim;
        // fadeIn is already set after the constructor's frame; by 0.28 s fadeOut replaces it, and
        // the next frame clears fadeOut and turns the fade object off.
        Assert.True(animator.GetBool("fadeIn"));
        EngineHost.Run(0.28f);
        Assert.False(animator.GetBool("fadeIn"));
        Assert.True(animator.GetBool("fadeOut"));
        EngineHost.Frame();
        Assert.False(animator.GetBool("fadeOut"));
        Assert.False(level.fade.gameObject.activeSelf);
        // No frame runs between SetActive and the assert, so fadeIn is set as the object is
        // switched on.
        level.fade.gameObject.SetActive(true);
        Assert.True(animator.GetBool("fadeIn"));
    }

    [Fact]
    public void TouchStickFeedsTheAxesWithinItsRange_ForceFlagsAndSharedAxes()
    {
        var stick = level.touchStick;
        // The asserts below put the knob's start at (100, 100) and its range at 100, so this drag
        // gives H1 (150 - 100) / 100 = 0.5 and V1 (130 - 100) / 100 = 0.3.
        stick.OnDrag(At(150, 130));
        Assert.Equal(0.5f, CrossPlatformInputManager.GetAxis("H1"), 3);
        Assert.Equal(0.3f, CrossPlatformInputManager.GetAxis("V1"), 3);
        // A drag to x 400 is held to 200, start plus range, and H1 to 1.
        stick.OnDrag(At(400, 100));
        Assert.Equal(200, stick.transform.position.x);
        Assert.Equal(1, CrossPlatformInputManager.GetAxis("H1"), 3);
        // Letting go returns the knob to its start and H1 to 0.
        stick.OnPointerUp(At(400, 100));
        Assert.Equal(100, stick.transform.position.x);
        Assert.Equal(0, CrossPlatformInputManager.GetAxis("H1"), 3);
        // With forceInputNegative set, letting go leaves V1 at -1 rather than 0.
        stick.forceInputNegative = true;
        stick.OnPointerUp(At(0, 0));
        Assert.Equal(-1, CrossPlatformInputManager.GetAxis("V1"));

        // Made inactive, then switched on and given a frame only after its axis option and axis
        // name are set.
        var second = Level.Make("Second stick", level.root, false).AddComponent<InvectorJoystick>();
        second.axesToUse = InvectorJoystick.AxisOption.OnlyHorizontal;
        second.horizontalAxisName = "H1";
        second.gameObject.SetActive(true);
        EngineHost.Frame();
        // The second stick writes the shared H1 axis, 0.25 for this drag, while V1 keeps the -1
        // the first stick left.
        second.OnDrag(At(25, 50));
        Assert.Equal(0.25f, CrossPlatformInputManager.GetAxis("H1"), 3);
        Assert.Equal(-1, CrossPlatformInputManager.GetAxis("V1"));
    }

    [Fact]
    public void StickOnTheDesktopFollowsOnlyAPressOnTheKnob_WithinItsRadius()
    {
        var stick = level.stick;
        // Sets the mouse position and button, then runs one frame; a press or release is a change
        // of the held flag from one frame to the next.
        void Mouse(float x, bool held)
        {
            Input.mousePosition = new Vector3(x, 0, 0);
            Input.mouseHeld = held;
            EngineHost.Frame();
        }
        // A press at 5 misses the knob, so moving to 6 leaves it at 1000.
        Mouse(5, true);
        Mouse(6, true);
        Assert.Equal(1000, stick.transform.position.x, 3);
        // Releasing first makes the next call a new button-down.
        Mouse(6, false);
        // A press at 0 catches the knob; the move to 6 is held to 3 from its start, which
        // GetPosition reports as 1.
        Mouse(0, true);
        Mouse(6, true);
        Assert.Equal(1003, stick.transform.position.x, 3);
        Assert.Equal(1, stick.GetPosition().x, 3);
        // Release sends it back to 1000.
        Mouse(6, false);
        Assert.Equal(1000, stick.transform.position.x, 3);
    }

    [Fact]
    public void OnAPhoneOnlyTheFingerThatBeganOnTheKnobMovesIt()
    {
        var stick = level.stick;
        // Sets the platform to Android for this test; the helper then drives the stick by touches,
        // each set for one frame only.
        Application.platform = RuntimePlatform.Android;
        void Touch(int finger, float x, TouchPhase phase)
        {
            Input.touches = new[] { new Touch { fingerId = finger, position = new Vector2(x, 0), phase = phase } };
            EngineHost.Frame();
        }
        // Finger 0 begins off the knob, so its moves do nothing.
        Touch(0, 5, TouchPhase.Began);
        Touch(0, 2, TouchPhase.Moved);
        Assert.Equal(1000, stick.transform.position.x, 3);
        // Finger 1 begins on the knob; a move by finger 0 still leaves it put, while finger 1
        // moving to 2 shifts it to 1002.
        Touch(1, 0, TouchPhase.Began);
        Touch(0, -2, TouchPhase.Moved);
        Assert.Equal(1000, stick.transform.position.x, 3);
        Touch(1, 2, TouchPhase.Moved);
        Assert.Equal(1002, stick.transform.position.x, 3);
        // Disabling the component puts the knob back at 1000 at once, with no frame run.
        stick.enabled = false;
        Assert.Equal(1000, stick.transform.position.x, 3);
        stick.enabled = true;
        // After a cancel, later moves of that finger no longer move the knob.
        Touch(1, 2, TouchPhase.Canceled);
        Touch(1, 3, TouchPhase.Moved);
        Assert.Equal(1000, stick.transform.position.x, 3);
    }

    [Fact]
    public void ThunderKeepsPlayingWhileTheLightPulses()
    {
        var source = level.thunder.GetComponent<AudioSource>();
        var light = level.thunder.light;
        // thunderClip is a collection, and the clip playing must be one of its members.
        Assert.Contains(source.playing, level.thunder.thunderClip);
        // Steps until the light passes 2.5, at most 1000 frames; landing no higher than 2.6 bounds
        // how far it rises in a frame.
        for (int i = 0; i < 1000 && light.intensity <= 2.5f; i++) EngineHost.Frame();
        Assert.InRange(light.intensity, 2.5f, 2.6f);
        // Then steps until it drops below 0.2; the next frame must raise it again, with the
        // thunder still playing.
        for (int i = 0; i < 1000 && light.intensity >= 0.2f; i++) EngineHost.Frame();
        float low = light.intensity;
        EngineHost.Frame();
        Assert.True(light.intensity > low);
        Assert.True(source.isPlaying);
    }

    [Theory]
    [InlineData(0)]
    [InlineData(1)]
    [InlineData(2)]
    public void DamagedPlaneTiltsToItsSide_LessWhileTheStickIsHeld(int side)
    {
        // Chooses the damaged side before the scene runs; Tilt reads the matching quaternion
        // component, flipping z for side 2 so each side reads positive.
        GameConstants.rotationSide = side;
        float Tilt() => side == 0 ? level.tilt.transform.localRotation.x : side == 1 ? level.tilt.transform.localRotation.z : -level.tilt.transform.localRotation.z;
        EngineHost.Run(20);
        Assert.True(level.tilt.fire[side].activeSelf);
        float settled = Tilt();
        // After 20 s the tilt has settled at a quaternion component of 0.35, to two decimals.
        Assert.Equal(0.35f, settled, 2);
        // A drag to (150, 100) puts H1 at 0.5 and V1 at 0, and a single frame must already lower
        // the tilt.
        level.touchStick.OnDrag(At(150, 100));
        EngineHost.Frame();
        Assert.True(Tilt() < settled - 0.001f);
        EngineHost.Run(20);
        // Held for 20 s, the tilt settles at 0.1.
        Assert.Equal(0.1f, Tilt(), 2);
    }
}
