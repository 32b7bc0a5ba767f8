using UnityEngine;

//this class is used to detect the player movement through check points
public class CheckPointTrigger : MonoBehaviour
{
    private void OnTriggerEnter(Collider other)
    {
        if (other.CompareTag("Player")) //check player colider
        {
            ObjectivesManager.objectiveCounter++; //update the objective counter
            this.gameObject.SetActive(false);
        }
        // A checkpoint tagged Failed also passes the first check, so it counts an objective before
        // it marks the level failed.
        if (other.CompareTag("Player") && this.CompareTag("Failed")) //check player colider
        {
            ObjectivesManager.levelFailed = true; //mark the level as failed
            this.gameObject.SetActive(false);
        }
    }
}
