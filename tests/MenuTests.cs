/*
 * Tests for the menu: each test builds a Menu after the base constructor resets the engine, runs
 * one frame, then drives its components and checks click sounds, saved progress, scene requests
 * and the plane's spin.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.SceneManagement;
using UnityStandardAssets.Utility;
using Xunit;

public class MenuTests : SceneTest
{
    readonly Menu menu;

    public MenuTests()
    {
        menu = new Menu();
        // One frame is run before any test acts on the menu's objects.
        EngineHost.Frame();
    }

    [Fact]
    public void ClosingThePanelClicksAndHidesIt()
    {
        menu.panel.GetComponent<DisableThisObject>().Off();
        Assert.True(menu.click.isPlaying);
        Assert.False(menu.panel.activeSelf);
    }

    [Fact]
    public void WatchedVideoUnlocksALevelUnderFour_OnlyOncePerFetch()
    {
        PlayerPrefs.SetInt("CompletedLevels", 0);
        menu.videos.ShowVideo();
        Assert.Equal(1, PlayerPrefs.GetInt("CompletedLevels"));
        Assert.Equal(1, SceneManager.requestedScene);
        Assert.True(menu.click.isPlaying);

        SceneManager.requestedScene = null;
        // No LoadVideo has been called since the last show, so this second show must leave the
        // count at 1.
        menu.videos.ShowVideo();
        Assert.Equal(1, PlayerPrefs.GetInt("CompletedLevels"));

        PlayerPrefs.SetInt("CompletedLevels", 4);
        // At 4 completed levels a freshly loaded video adds no level and requests no scene.
        menu.videos.LoadVideo();
        menu.videos.ShowVideo();
        Assert.Equal(4, PlayerPrefs.GetInt("CompletedLevels"));
        Assert.Null(SceneManager.requestedScene);
    }

    [Fact]
    public void DraggedPlaneSpinsFastThenEasesDownTo51AndKeepsTurning()
    {
        var spin = menu.plane.GetComponent<AutoMoveAndRotate>().rotateDegreesPerSecond;
        menu.plane.GetComponent<Rotate>().OnDrag(new PointerEventData());
        Assert.Equal(200, spin.value.z);
        EngineHost.Run(3);
        Assert.InRange(spin.value.z, 49.9f, 51);
        float speed = spin.value.z, angle = menu.plane.transform.localEulerAngles.z;
        EngineHost.Run(1);
        Assert.Equal(speed, spin.value.z);
        // Checks the angle moved by one speed's worth over Run(1), wrapped at 360 and rounded to
        // whole degrees; for example, 350 plus 51 gives 401, which wraps to 41.
        Assert.Equal((angle + speed) % 360, menu.plane.transform.localEulerAngles.z, 0);
    }
}
