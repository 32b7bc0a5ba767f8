using System.Collections;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Drives both ejections. The passenger capsule must be out (ejected) before the pilot seat, or the
/// level fails.
/// </summary>
public class EmergencySystem : MonoBehaviour
{
    public GameObject emergencySystemCapsule;
    public GameObject emergencySystemBlast;
    public GameObject emergencySystemBackPart;
    public GameObject parachute1;
    public GameObject parachute2;
    public GameObject parachute1JetBoost;
    public GameObject parachute2JetBoost;
    public GameObject backParachute;

    public Camera emergencySystemFollowCamera;
    public Camera emergencySystemCloseCamera;
    public Camera emergencySystemCockpitCamera;

    public GameObject mainCamera;

    public GameObject Cockpit;
    public GameObject cockpitSeat;
    public GameObject cockpitParachute;
    public GameObject cockPitParticles;

    public GameObject alarmImage;

    public UIManager uImanager;

    public ControlsManager controlsManager;

    bool ejected;
    bool cockpitEjected;
    void Start()
    {
    }

    void Update()
    {
        if (ejected)
        {
            // LerpAngle moves 0.5% of the remaining angle each frame and wraps across 0/360, so
            // -90 matches 270. For example, 40° off gives 0.2° this frame. The rate depends on
            // frame rate.
            float correctionSlopeX = Mathf.LerpAngle(emergencySystemCapsule.transform.localEulerAngles.x, -90, 0.005f); //correct the rotation of the capsule
            float correctionSlopeY = Mathf.LerpAngle(emergencySystemCapsule.transform.localEulerAngles.y, -90, 0.005f); //correct the rotation of the capsule
            float correctionSlopeZ = Mathf.LerpAngle(emergencySystemCapsule.transform.localEulerAngles.z, 0, 0.005f);  //correct the rotation of the capsule

           
            emergencySystemCapsule.transform.localEulerAngles = new Vector3(correctionSlopeX, correctionSlopeY, correctionSlopeZ); //correct the rotation of the capsule
        }
        if (cockpitEjected)
        {
            float correctionSlopeX = Mathf.LerpAngle(Cockpit.transform.localEulerAngles.x, 0, 0.005f); //correct the rotation of the cockpit
            float correctionSlopeY = Mathf.LerpAngle(Cockpit.transform.localEulerAngles.y, -90, 0.005f); //correct the rotation of the cockpit
            float correctionSlopeZ = Mathf.LerpAngle(Cockpit.transform.localEulerAngles.z, 0, 0.005f);  //correct the rotation of the cockpit

         
            Cockpit.transform.localEulerAngles = new Vector3(correctionSlopeX, correctionSlopeY, correctionSlopeZ); //correct the rotation of the cockpit
        }
    }
    public void LevelFailedCheck() //call this method when player doesnt eject the plane
    {
        StartCoroutine(CheckLevelFailed());
    }
    IEnumerator CheckLevelFailed()//method to show level faied page of altitude is very less
    {
        // Polls the AeroplaneController on this object every frame until its altitude drops below
        // 100.
        yield return new WaitUntil(() => GetComponent<UnityStandardAssets.Vehicles.Aeroplane.AeroplaneController>().Altitude < 100);
        // Both ejections must have finished. cockpitEjected only becomes true 3 s after the seat
        // leaves, so a late seat ejection still fails.
        if (!ejected || !cockpitEjected)
        {
            ObjectivesManager.levelFailed = true;
        }

    }
    public void EjectCockpitPilot() //call this method when player ejects the cockpit seat 
    {
        // ejected becomes true only 1 s after EjectPassengers, so pressing this within that second
        // also fails the level.
        if (ejected == false) //level failed when player doent eject the passengers while hes ejecting the cockpit
        {
            ObjectivesManager.levelFailed = true;
        }
        else
        {

            alarmImage.SetActive(false); 
            uImanager.DeActiveRadar();
            uImanager.DeActiveAltitude();
            uImanager.DeActiveDistance();
            controlsManager.HidControls();


           
            emergencySystemCockpitCamera.enabled = true; //make cockpit camera on
            // Detached first so the Rigidbody moves it on its own instead of with the plane
            // hierarchy.
            Cockpit.transform.parent = null; //set parent null to echap cockpit from plane
            cockpitSeat.SetActive(true); //active cockpit seat 
            Cockpit.AddComponent<Rigidbody>(); //add rigdbody to the cockpit seat so it can fall
            // Acceleration mode ignores mass, and the direction is this plane's up at that moment.
            // At a 0.02 s fixed step, 1000 gives about 20 units/s.
            Cockpit.GetComponent<Rigidbody>().AddForce(transform.up * 1000, ForceMode.Acceleration); //aply force to eject the cockpit 
            cockPitParticles.SetActive(true);
            // Invoke uses scaled time, like WaitForSeconds.
            Invoke("ActivePilotParachute", 3);

        }
    }

    void ActivePilotParachute()
    {
        cockpitParachute.SetActive(true);
        cockpitEjected = true;

        cockpitSeat.AddComponent<BoxCollider>();
        cockpitSeat.GetComponent<MeshRenderer>().enabled = false; //hide cockpit seat mesh

        Cockpit.GetComponent<Rigidbody>().drag = 0.1f;
    }
    public void EjectPassengers() //call this method to eject passengers
    {
        // Every scaled wait in this chain runs slower until ActiveParachute restores 1. The 1 s
        // wait lasts about 1.67 real seconds.
        Time.timeScale = 0.6f; //slow down the game so it can run smoothly

        uImanager.DeActiveRadar();
        controlsManager.HidControls();
        uImanager.DeActiveAltitude();
        uImanager.DeActiveDistance();

       
        mainCamera.SetActive(false); //change the camera
        emergencySystemCloseCamera.enabled = true;//change the camera

        // The trigger scripts test for the Player tag, so they stop reacting to this object.
        tag = "Untagged"; //make aplane tag untagged 

        GetComponent<PlaneDamage>().enabled = false;//disable plane damage
        emergencySystemBlast.SetActive(true); //active blast

        emergencySystemBackPart.transform.parent = null; //set parent null to echap bck part from plane
        emergencySystemBackPart.AddComponent<Rigidbody>(); //add rigdbody to the bckpart so it can fall
        // Two pushes combine, sending the back part backward and to the right relative to the
        // plane.
        emergencySystemBackPart.GetComponent<Rigidbody>().AddForce(-transform.forward * 700, ForceMode.Acceleration); //apply the force
        emergencySystemBackPart.GetComponent<Rigidbody>().AddForce(transform.right * 500, ForceMode.Acceleration); //apply the force

        StartCoroutine(EjectEmergencySystem());//call the method to the passengers after 1 sec so the player can see the blast effect

    }
    IEnumerator EjectEmergencySystem() //method to eject passengers
    {
        yield return new WaitForSeconds(1); //wait 1 sec to see the blast animation

        emergencySystemCapsule.transform.parent = null;//set parent null to echap capsule from plane
        emergencySystemCapsule.AddComponent<Rigidbody>();//add rigdbody to the capsule so it can fall
        emergencySystemCapsule.GetComponent<Rigidbody>().AddForce(-transform.forward * 700, ForceMode.Acceleration);//apply the force

        backParachute.SetActive(true); //active backparachute

        ejected = true;

       
        // ejected is set before this starts, so the capsule's rotation correction in Update begins
        // at the same time.
        StartCoroutine(AddCollider()); //call the method to add collider to backPart of plane

    }

    IEnumerator AddCollider()//call the method to add collider to backPart of plane
    {
        yield return new WaitForSeconds(2);//wait 2 secs before adding colliders
        // Assumes the back part has at least four children.
        for (int i = 0; i < 4; i++)
        {
            emergencySystemBackPart.transform.GetChild(i).gameObject.AddComponent<MeshCollider>(); //add mesh collider
            // A MeshCollider on an object under a non-kinematic Rigidbody has to be convex.
            emergencySystemBackPart.transform.GetChild(i).gameObject.GetComponent<MeshCollider>().convex = true; //make mesh collider convex

        }

        emergencySystemCapsule.AddComponent<CapsuleCollider>(); //add capsule collider to capsule
        // The capsule falls freely until the parachutes open 2 s later.
        emergencySystemCapsule.GetComponent<Rigidbody>().drag = 0; //reduce drag

        Invoke("ActiveParachute", 2); //call this method to active parachute
    }
    void ActiveParachute() //method to active parachute
    {
        parachute1.SetActive(true); //do the parachute open animation
        parachute2.SetActive(true); //do the parachute open animation
        backParachute.SetActive(false); //hide backparachute

        Time.timeScale = 1f; //normalise the game speed

        StartCoroutine(ActiveJetBoost()); //start JetBoost method
    }
    IEnumerator ActiveJetBoost() //method to active JetBoost
    {
        // The capsule's parent was cleared, so localPosition here is its world position.
        yield return new WaitUntil(()=> emergencySystemCapsule.transform.localPosition.y < 70); //wait for low altitude to do the jetboost animation
        parachute1JetBoost.SetActive(true);
        parachute2JetBoost.SetActive(true);
       
        // Heavy drag slows the fall after the jet boost appears.
        emergencySystemCapsule.GetComponent<Rigidbody>().drag = 4;

        
        yield return new WaitUntil(() => emergencySystemCapsule.transform.localPosition.y < 40); //wait for low altitude to close the parachute
        // The landing counts as an objective once, when the capsule passes below 40.
        ObjectivesManager.objectiveCounter++;

        parachute1.SetActive(false);
        parachute2.SetActive(false);

    }
    void ParachuteClosing(GameObject parachute) //method to close parachute with animation
    {
        // Needs at least five children. The first three play the closing clip, the first four get
        // a BoxCollider, and all five get a Rigidbody.
        for (int i = 0; i < 5; i++) //this is to the close the parachute using animation
        {
            if (i < 3)
                parachute.transform.GetChild(i).GetComponent<Animation>().Play("ParachuteClosing");
            if(i!=4)
                parachute.transform.GetChild(i).gameObject.AddComponent<BoxCollider>();
            parachute.transform.GetChild(i).gameObject.AddComponent<Rigidbody>();
        }
    }

}
