// Stand-in for the Unity engine's UI modules (UnityEngine.UI, UnityEngine.EventSystems) and
// UnityEngine.SceneManagement: components keep their state; nothing is drawn.
using UnityEngine.EventSystems;

namespace UnityEngine.UI
{
    [RequireComponent(typeof(RectTransform))]
    public class Graphic : MonoBehaviour
    {
        public Color color = Color.white;
        public RectTransform rectTransform { get { return (RectTransform)transform; } }
    }

    public class Image : Graphic
    {
        public Sprite sprite;
        float m_dwFillAmount = 1f;

        public float fillAmount { get { return m_dwFillAmount; } set { m_dwFillAmount = Mathf.Clamp01(value); } }

        // Sizes the rectangle to the sprite.
        public void SetNativeSize()
        {
            if (sprite != null) rectTransform.sizeDelta = new Vector2(sprite.rect.width, sprite.rect.height);
        }
    }

    public class Text : Graphic
    {
        public string text = "";
    }
}

namespace UnityEngine.EventSystems
{
    public interface IEventSystemHandler { }
    public interface IDropHandler : IEventSystemHandler { void OnDrop(PointerEventData eventData); }
    public interface IPointerDownHandler : IEventSystemHandler { void OnPointerDown(PointerEventData eventData); }

    // What the event system hands a handler: the pointer's screen position and the camera that saw it enter.
    public class PointerEventData
    {
        public Vector2 position;
        public Camera enterEventCamera;
    }
}

namespace UnityEngine.SceneManagement
{
    public struct Scene
    {
        public string name;
    }

    public static class SceneManager
    {
        // Takes effect at the end of the frame, as in Unity.
        public static void LoadScene(string sceneName) { Engine.s_strPendingScene = sceneName; }
        public static Scene GetActiveScene() { return new Scene { name = Engine.s_strActiveScene }; }
    }
}
