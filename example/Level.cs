using UnityEngine;

// The level's scene as the engine would load it: its objects, wired as in the inspector. The scene
// wakes (Awake, OnEnable) once all of it is wired; Start comes with the first frame.
public class Level
{
    public readonly GameObject root = new GameObject("Level");
    public readonly GameObject plane;
    public readonly Collider planeCollider;
    public readonly GameObject rings;
    public readonly GameObject[] ring = new GameObject[3];
    public readonly GameObject checkpoint;
    public readonly SoundManager soundManager;

    public Level()
    {
        root.SetActive(false);
        plane = Make("Plane", root);
        plane.tag = "Player";
        planeCollider = plane.AddComponent<BoxCollider>();
        plane.transform.position = new Vector3(0, 500, 0);

        var sounds = Make("SoundManager", root);
        soundManager = sounds.AddComponent<SoundManager>();
        soundManager.ringSound = Sound(sounds, "ring", 1);
        soundManager.buttonSound = Sound(sounds, "button", 0.2f);

        rings = Make("Rings", root);
        checkpoint = Make("Checkpoint", root, false);
        checkpoint.AddComponent<BoxCollider>();
        for (int i = ring.Length - 1; i >= 0; i--)
        {
            ring[i] = Make("Ring " + (i + 1), rings, i == 0);
            ring[i].transform.position = new Vector3(0, 500, 100 * (i + 1));
            ring[i].AddComponent<BoxCollider>();
            var target = ring[i].AddComponent<ActiveNextTargetRing>();
            target.soundManager = soundManager;
            target.nextTargetRing = i + 1 < ring.Length ? ring[i + 1] : checkpoint;
        }
        root.SetActive(true);
    }

    public static GameObject Make(string name, GameObject parent, bool active = true)
    {
        var gameObject = new GameObject(name);
        gameObject.transform.parent = parent.transform;
        gameObject.SetActive(active);
        return gameObject;
    }

    public static AudioSource Sound(GameObject gameObject, string clip, float length)
    {
        var source = gameObject.AddComponent<AudioSource>();
        source.clip = new AudioClip { name = clip, length = length };
        return source;
    }

    // The plane flies into, stays in or leaves a trigger; the engine hands that on, then a frame runs.
    public void Enter(GameObject trigger) => Touch(trigger, "OnTriggerEnter");
    public void Stay(GameObject trigger) => Touch(trigger, "OnTriggerStay");
    public void Exit(GameObject trigger) => Touch(trigger, "OnTriggerExit");

    void Touch(GameObject trigger, string message)
    {
        trigger.SendMessage(message, planeCollider);
        EngineHost.Frame();
    }
}
