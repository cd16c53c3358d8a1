// Stand-in for the Unity engine's built-in components: they keep their state; nothing is drawn and
// no sound is played.
using System;

namespace UnityEngine
{
    public sealed class Camera : Behaviour
    {
        public float fieldOfView = 60f;
        public int pixelWidth = 1920;
        public int pixelHeight = 1080;

        // The first enabled, active camera tagged "MainCamera".
        public static Camera main
        {
            get
            {
                foreach (Camera cam in (Camera[])Object.FindObjectsOfType(typeof(Camera)))
                {
                    if (cam.enabled && cam.CompareTag("MainCamera")) return cam;
                }
                return null;
            }
        }

        // A perspective ray from the camera through that screen pixel.
        public Ray ScreenPointToRay(Vector3 pos)
        {
            float tan = (float)Math.Tan(fieldOfView * 0.5f * Mathf.Deg2Rad);
            float aspect = pixelWidth / (float)pixelHeight;
            Vector3 dir = new Vector3((2f * pos.x / pixelWidth - 1f) * tan * aspect, (2f * pos.y / pixelHeight - 1f) * tan, 1f);
            return new Ray(transform.position, transform.rotation * dir);
        }
    }

    public sealed class AudioListener : Behaviour
    {
        public static float volume = 1f;
    }

    public sealed class AudioSource : Behaviour
    {
        public AudioClip clip;
        public bool loop;
        public float volume = 1f;
        public float pitch = 1f;
        [NonSerialized] bool m_bPlaying;

        public bool isPlaying { get { return m_bPlaying; } }
        public void Play() { m_bPlaying = clip != null; }
        public void Stop() { m_bPlaying = false; }
        public void Pause() { m_bPlaying = false; }
        // Plays a clip over whatever this source plays; clip stays as it was.
        public void PlayOneShot(AudioClip oneShot, float volumeScale) { }
        public void PlayOneShot(AudioClip oneShot) { }
    }

    public class Renderer : Component
    {
        public Material sharedMaterial;
        [NonSerialized] Material m_matInstance;

        // This renderer's own copy of the shared material, made on first use.
        public Material material
        {
            get
            {
                if (m_matInstance == null)
                {
                    m_matInstance = sharedMaterial != null ? new Material(sharedMaterial) : new Material("Default-Material");
                    m_matInstance.name += " (Instance)";
                }
                return m_matInstance;
            }
            set { m_matInstance = value; }
        }
    }

    public sealed class MeshRenderer : Renderer { }

    public sealed class SkinnedMeshRenderer : Renderer { }

    public sealed class Animator : Behaviour { }

    public sealed class ParticleSystem : Component
    {
        [NonSerialized] bool m_bPlaying;

        public bool isPlaying { get { return m_bPlaying; } }
        public void Play() { Play(true); }
        public void Play(bool withChildren)
        {
            m_bPlaying = true;
            if (!withChildren) return;
            foreach (Transform child in transform.m_lstChildren)
            {
                foreach (ParticleSystem ps in child.GetComponents<ParticleSystem>()) ps.Play(true);
            }
        }
    }

    public sealed class TextMesh : Component
    {
        public Color color = Color.white;
    }

    public static class RectTransformUtility
    {
        // Where the ray through the screen point meets the rectangle's plane; without a camera the ray
        // runs straight along +z (a screen-space overlay canvas).
        public static bool ScreenPointToWorldPointInRectangle(RectTransform rect, Vector2 screenPoint, Camera cam, out Vector3 worldPoint)
        {
            worldPoint = Vector3.zero;
            Ray ray = cam != null ? cam.ScreenPointToRay(screenPoint) : new Ray(new Vector3(screenPoint.x, screenPoint.y, -100f), Vector3.forward);
            Vector3 normal = rect.rotation * Vector3.back;
            float denom = Vector3.Dot(ray.direction, normal);
            if (Math.Abs(denom) < 1e-6f) return false;
            float t = Vector3.Dot(rect.position - ray.origin, normal) / denom;
            if (t < 0) return false;
            worldPoint = ray.GetPoint(t);
            return true;
        }
    }
}
