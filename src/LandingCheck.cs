using UnityEngine;

//this class lowers the landing gear and brakes the player's plane
public class LandingCheck : MonoBehaviour
{
    public GameObject landingGear;

    public void LandingGearHit() //lower the landing gear
    {
        landingGear.SetActive(true);
    }
    public void BrakeHit() //each hit raises the drag of the plane
    {
        GetComponent<Rigidbody>().drag += 1;
    }
}
