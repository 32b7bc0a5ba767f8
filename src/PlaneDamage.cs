using UnityEngine;

//the plane's damage component; EmergencySystem disables it when the passengers eject
public class PlaneDamage : MonoBehaviour
{
}
