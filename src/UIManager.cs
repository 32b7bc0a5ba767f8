/*
 * Shows or hides the HUD objects that Level places in its six fields, each method calling
 * SetActive with a fixed value on one field. Calling a method again leaves the object as it is,
 * and calling one whose field is unassigned throws. The out-of-route text and the two eject
 * buttons can be shown and hidden, while radar, altitude and distance can only be hidden.
 */
using UnityEngine;

//this class shows and hides the HUD parts and buttons
public class UIManager : MonoBehaviour
{
    public GameObject radar;
    public GameObject altitude;
    public GameObject distance;
    public GameObject outOfRouteText;
    public GameObject ejectCockpitButton;
    public GameObject ejectPassengerButton;

    public void ActiveOutOfRouteText()
    {
        outOfRouteText.SetActive(true);
    }
    public void DeActiveOutOfRouteText()
    {
        outOfRouteText.SetActive(false);
    }
    public void DeActiveRadar()
    {
        radar.SetActive(false);
    }
    public void DeActiveAltitude()
    {
        altitude.SetActive(false);
    }
    public void DeActiveDistance()
    {
        distance.SetActive(false);
    }
    public void ShowEjectCockpitButton()
    {
        ejectCockpitButton.SetActive(true);
    }
    public void HideEjectCockpitButton()
    {
        ejectCockpitButton.SetActive(false);
    }
    public void ShowEjectPassengerButton()
    {
        ejectPassengerButton.SetActive(true);
    }
    public void HideEjectPassengerButton()
    {
        ejectPassengerButton.SetActive(false);
    }
}
