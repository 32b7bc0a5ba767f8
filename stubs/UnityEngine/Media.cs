// Stand-in for the game engine's rendering, animation, audio and input (UnityEngine): nothing is
// drawn or heard; each part keeps the state that the scripts set and read, and the host sets the
// input of the next frame.
using System.Collections.Generic;

namespace UnityEngine
{
    public class MeshRenderer : Behaviour { }

    public class Light : Behaviour
    {
        public float intensity = 1;
    }

    public class Animator : Behaviour
    {
        readonly Dictionary<string, bool> bools = new Dictionary<string, bool>();
        public void SetBool(string name, bool value) => bools[name] = value;
        public bool GetBool(string name) => bools.TryGetValue(name, out var value) && value;
    }

    public class Animation : Behaviour
    {
        // There are no clips to play here.
        public void Play(string animation) { }
    }

    public class AudioClip
    {
        public string name;
        public float length;
    }

    public class AudioSource : Behaviour
    {
        public AudioClip clip;
        double startedAt;

        // The host reads which clip plays.
        public AudioClip playing { get; private set; }

        public bool isPlaying => playing != null && Time.clock < startedAt + playing.length;

        public void Play() => PlayOneShot(clip);

        public void PlayOneShot(AudioClip clip)
        {
            playing = clip;
            startedAt = Time.clock;
        }
    }

    public enum TouchPhase { Began, Moved, Ended, Canceled }

    public struct Touch
    {
        public int fingerId;
        public Vector2 position;
        public TouchPhase phase;
    }

    public static class Input
    {
        // The host sets these for the next frame; touches last one frame.
        public static Touch[] touches = new Touch[0];
        public static Vector3 mousePosition;
        public static bool mouseHeld;
        static bool mouseHeldBefore;

        public static int touchCount => touches.Length;
        public static Touch GetTouch(int index) => touches[index];
        public static bool GetMouseButtonDown(int button) => button == 0 && mouseHeld && !mouseHeldBefore;
        public static bool GetMouseButton(int button) => button == 0 && mouseHeld;
        public static bool GetMouseButtonUp(int button) => button == 0 && !mouseHeld && mouseHeldBefore;

        internal static void EndFrame()
        {
            mouseHeldBefore = mouseHeld;
            touches = new Touch[0];
        }
    }
}
