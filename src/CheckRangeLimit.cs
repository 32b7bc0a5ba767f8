/*
 * Shows the out-of-route text through uIManager when a Player-tagged collider leaves this trigger,
 * and hides it again when one enters or stays inside.
 */
using UnityEngine;

public class CheckRangeLimit : MonoBehaviour
{
    public UIManager uIManager;
    private bool exit;
    void OnTriggerExit(Collider other)
    {
        if(other.CompareTag("Player"))
        {
            uIManager.ActiveOutOfRouteText();
            exit = true;
                
        }
        
    }
    void OnTriggerEnter(Collider other)
    {
        if (other.CompareTag("Player"))
        {
            uIManager.DeActiveOutOfRouteText();
           
        }

    }
    /// <summary>
    /// Hiding the text on each stay callback keeps it off for as long as the player remains inside
    /// the volume.
    /// </summary>
    private void OnTriggerStay(Collider other)
    {
        if (other.CompareTag("Player"))
        {
            uIManager.DeActiveOutOfRouteText();

        }
    }
}
