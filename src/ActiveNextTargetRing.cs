/*
 * On the player's first trigger entry, plays the ring sound, increments the shared objective
 * counter and hands over to the next ring.
 */
using UnityEngine;

public class ActiveNextTargetRing : MonoBehaviour
{
    public GameObject nextTargetRing;

    bool entered;

    public SoundManager soundManager;

	void Start () {
		
	}
	
    public void OffThisObject()
    {
        nextTargetRing.SetActive(true);
        this.gameObject.SetActive(false);    
    }
    private void OnTriggerEnter(Collider other)
    {
        if (other.CompareTag("Player") && entered == false)
        {
            // The flag stops repeat contacts from counting twice.
            entered = true;
            soundManager.playRingSound();
            ObjectivesManager.objectiveCounter++;
            OffThisObject();
        }
    }
}
