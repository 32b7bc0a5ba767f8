/*
 * Shows and hides on-screen control UI objects, and passes landing-gear and brake button presses
 * to the LandingCheck component on the Player-tagged object found at Start. ChangeControls plays a
 * button sound, then swaps between the joystick and tilt panels.
 */
using UnityEngine;

public class ControlsManager : MonoBehaviour
{
    public GameObject controls;
    public GameObject brakeButton;
    public GameObject landingGearButton;
    public GameObject joyStick;
    public GameObject tilt;
    public SoundManager soundManager;

    private GameObject activePlane;

    int controlIndex=0;
    // Start is called before the first frame update
    void Start()
    {
        // One Player-tagged object is cached here, so HitLandingGear and HitBrake work only after
        // Start has run and only if that object has a LandingCheck.
        activePlane = GameObject.FindGameObjectWithTag("Player");

    }



    public void HidControls()
    {
        controls.SetActive(false);
    }
    public void ShowControls()
    {
        controls.SetActive(true);

    }


    public void ShowBrakeButton()
    {
        brakeButton.SetActive(true);
    }
    public void HideBrakeButton()
    {
        brakeButton.SetActive(false);
    }
    public void ShowLandingGearButton()
    {
        landingGearButton.SetActive(true);

    }
    public void HideLandingGearButton()
    {
        landingGearButton.SetActive(false);
    }
    public void HitLandingGear()
    {
        activePlane.GetComponent<LandingCheck>().LandingGearHit();
    }
    public void HitBrake()
    {

        activePlane.GetComponent<LandingCheck>().BrakeHit();
    }
    public void ChangeControls()
    {
        soundManager.playButtonSound();

        // Whichever panel is active is swapped for the other; if neither is active, nothing
        // changes, though the sound has already played.
        if (joyStick.activeSelf)
        {
            joyStick.SetActive(false);
            tilt.SetActive(true);
        }
        else if (tilt.activeSelf)
        {
            joyStick.SetActive(true);
            tilt.SetActive(false);
        }
    }
}
