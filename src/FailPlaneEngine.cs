/*
 * Acts as one of two trigger roles, picked by its tag. Without the "Eject" tag, the player's first
 * entry hides the rings and boundary, turns on the player's AutoMoveAndRotate and counts an
 * objective. With the tag, the first entry shows both eject buttons and counts an objective, and
 * every exit hides them and starts EmergencySystem's low-altitude failure check.
 */
using UnityEngine;
using UnityStandardAssets.Utility;

public class FailPlaneEngine : MonoBehaviour
{
    public GameObject rings;
    public GameObject boundry;
    public UIManager uIManager;
    public GameObject plane;

    /// <summary>
    /// There is a separate one-shot flag for each role, so each branch counts its objective only
    /// once.
    /// </summary>
    bool entered;
    bool ejected;

    private void OnTriggerEnter(Collider other) //method to detect player colider
    {
        if (other.CompareTag("Player")&&!this.CompareTag("Eject")&&!entered)
        {
            entered = true;
            rings.SetActive(false);
            boundry.SetActive(false);
            other.GetComponent<AutoMoveAndRotate>().enabled = true;
            ObjectivesManager.objectiveCounter++;
           
        }
        else if (other.CompareTag("Player") && this.CompareTag("Eject") && !ejected)
        {
            ejected = true; 
            uIManager.ShowEjectCockpitButton(); 
            uIManager.ShowEjectPassengerButton(); 
            ObjectivesManager.objectiveCounter++;
           
        }
    }
    private void OnTriggerExit(Collider other)
    {
        {
            if (other.CompareTag("Player") && this.CompareTag("Eject"))
            {

                uIManager.HideEjectCockpitButton();
                uIManager.HideEjectPassengerButton();
                plane.GetComponent<EmergencySystem>().LevelFailedCheck();

            }
        }
    }
}
