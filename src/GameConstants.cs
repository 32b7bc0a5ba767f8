/*
 * Keeps game-wide settings and state in static fields, so any script can read or write them
 * without a GameConstants instance, and the values stay set across scene loads for the whole run.
 */
using UnityEngine;

public class GameConstants : MonoBehaviour
{
    public static bool brakeLights;
    public static string controls = "Steering";
    public static string vehicle = "Car";
    public static bool levelFailed=false;

    public static bool culpritDetected=false;
    public static int bustedCount;
    public static int vehicleNo=0;

    public static bool MainMenuAddShowdOnce = false;
    public static bool MainMenuAdd=false;

    public static int selectedLevel=1;
    public static string gameMode = "Career";
    public static string dayMode = "Night";
    public static bool isGround=true;

    public static int rotationSide = 2;
    public static int objectiveTextNo = 0;

    
}
