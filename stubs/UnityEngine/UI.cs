// Stand-in for the game engine's UI, EventSystems and SceneManagement parts (UnityEngine): the
// host hands pointer events to the scripts itself and reads back which scene was asked for.
namespace UnityEngine.UI
{
    public class Image : Behaviour
    {
        public Color color = new Color(1, 1, 1, 1);
    }
}

namespace UnityEngine.EventSystems
{
    public class PointerEventData
    {
        public Vector2 position;
    }

    public interface IPointerDownHandler { void OnPointerDown(PointerEventData eventData); }
    public interface IPointerUpHandler { void OnPointerUp(PointerEventData eventData); }
    public interface IDragHandler { void OnDrag(PointerEventData eventData); }
}

namespace UnityEngine.SceneManagement
{
    public static class SceneManager
    {
        public static int? requestedScene;
        public static void LoadScene(int sceneBuildIndex) => requestedScene = sceneBuildIndex;
    }
}
