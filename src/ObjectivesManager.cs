using UnityEngine;

//this class keeps the level's objective count and whether the level failed
public class ObjectivesManager : MonoBehaviour
{
    public static int objectiveCounter = 0;
    public static bool levelFailed = false;
}
