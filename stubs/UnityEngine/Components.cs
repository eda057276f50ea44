// Stand-in for Unity's built-in components and assets (Physics, Audio, Rendering and Camera
// modules): state only. Bodies record the forces and torques put on them, sources remember
// whether they play, renderers keep their material; nothing is simulated or drawn.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public enum ForceMode { Force = 0, Impulse = 1, VelocityChange = 2, Acceleration = 5 }

    [Flags]
    public enum RigidbodyConstraints
    {
        None = 0,
        FreezePositionX = 2,
        FreezePositionY = 4,
        FreezePositionZ = 8,
        FreezePosition = 14,
        FreezeRotation = 112,
        FreezeAll = 126
    }

    public class Rigidbody : Component
    {
        public bool isKinematic;
        public bool useGravity = true;
        public Vector3 velocity;
        public Vector3 angularVelocity;
        public float maxAngularVelocity = 7f;
        public RigidbodyConstraints constraints;

        /// <summary>What was pushed on the body, in order: the engine has no solver to apply it.</summary>
        public readonly List<Vector3> AddedForces = new List<Vector3>();
        public readonly List<Vector3> AddedTorques = new List<Vector3>();

        public Vector3 position { get { return transform.position; } set { transform.position = value; } }

        /// <summary>
        /// The mode is ignored and the velocity never changes here; in Unity the next physics step
        /// applies the force, scaled by mode.
        /// </summary>
        public void AddForce(Vector3 force, ForceMode mode = ForceMode.Force) { AddedForces.Add(force); }
        /// <summary>
        /// The position is dropped, so no torque is recorded, whereas Unity also turns the body by
        /// the force's offset from its centre of mass.
        /// </summary>
        public void AddForceAtPosition(Vector3 force, Vector3 position, ForceMode mode = ForceMode.Force) { AddedForces.Add(force); }
        public void AddTorque(Vector3 torque, ForceMode mode = ForceMode.Force) { AddedTorques.Add(torque); }
        public void AddTorque(float x, float y, float z) { AddedTorques.Add(new Vector3(x, y, z)); }
        public void AddRelativeTorque(Vector3 torque, ForceMode mode = ForceMode.Force) { AddedTorques.Add(transform.TransformDirection(torque)); }
    }

    public class Collider : Component
    {
    }

    public struct ContactPoint
    {
        public Vector3 point { get; internal set; }
    }

    /// <summary>What one body learns of the other when they touch.</summary>
    public class Collision
    {
        internal Collision(GameObject other, Vector3 point)
        {
            gameObject = other;
            contacts = new[] { new ContactPoint { point = point } };
        }

        public GameObject gameObject { get; }
        public Transform transform { get { return gameObject.transform; } }
        public Rigidbody rigidbody { get { return gameObject.GetComponent<Rigidbody>(); } }
        public ContactPoint[] contacts { get; }
    }

    public class AudioClip : Object
    {
        /// <summary>A blank placeholder clip: one second of silence.</summary>
        public float length { get { return 1f; } }
    }

    public class AudioSource : Behaviour
    {
        public AudioClip clip;
        public float volume = 1f;
        public bool loop;

        public bool isPlaying { get; private set; }

        /// <summary>
        /// The source stays playing until stopped or paused, unlike Unity, where a clip that does
        /// not loop stops playing once it ends.
        /// </summary>
        public void Play() { isPlaying = clip != null; }
        public void Pause() { isPlaying = false; }
        public void UnPause() { isPlaying = clip != null; }
        public void Stop() { isPlaying = false; }

        /// <summary>As in Unity: a new object at the point plays the clip and is destroyed once the clip is over.</summary>
        public static void PlayClipAtPoint(AudioClip clip, Vector3 position, float volume)
        {
            AudioSource source = new GameObject("One shot audio", typeof(AudioSource)).GetComponent<AudioSource>();
            source.transform.position = position;
            source.clip = clip;
            source.volume = volume;
            source.Play();
            Destroy(source.gameObject, clip.length);
        }
    }

    public static class AudioListener
    {
        public static bool pause { get; set; }
    }

    public class Shader : Object
    {
        static readonly List<string> properties = new List<string>();

        public static int PropertyToID(string name)
        {
            if (!properties.Contains(name)) properties.Add(name);
            return properties.IndexOf(name);
        }
    }

    public class Material : Object
    {
        readonly Dictionary<string, Color> colors = new Dictionary<string, Color>();
        readonly Dictionary<int, float> floats = new Dictionary<int, float>();

        public Color color { get { return GetColor("_Color"); } set { SetColor("_Color", value); } }
        public Texture mainTexture;

        public Color GetColor(string name) { return colors.TryGetValue(name, out Color c) ? c : Color.white; }
        public void SetColor(string name, Color value) { colors[name] = value; }
        public float GetFloat(int id) { return floats.TryGetValue(id, out float f) ? f : 0f; }
        public void SetFloat(int id, float value) { floats[id] = value; }
    }

    public class Renderer : Component
    {
        Material own;

        /// <summary>The renderer's own material, made on first use as Unity does.</summary>
        public Material material { get { return own ?? (own = new Material()); } set { own = value; } }
    }

    public class MeshRenderer : Renderer
    {
    }

    public class SpriteRenderer : Renderer
    {
        public Sprite sprite;
        public Color color = Color.white;
    }

    public class Skybox : Behaviour
    {
        public Material material;
    }

    public class Texture : Object
    {
        public virtual int width { get; protected set; }
        public virtual int height { get; protected set; }
    }

    public class Texture2D : Texture
    {
        readonly Color[] pixels;

        public Texture2D(int width, int height)
        {
            this.width = width;
            this.height = height;
            pixels = new Color[width * height];
        }

        public void SetPixel(int x, int y, Color color) { pixels[y * width + x] = color; }

        public Color32[] GetPixels32()
        {
            Color32[] result = new Color32[pixels.Length];
            for (int i = 0; i < pixels.Length; i++)
            {
                Color c = pixels[i];
                result[i] = new Color32((byte)(c.r * 255), (byte)(c.g * 255), (byte)(c.b * 255), (byte)(c.a * 255));
            }
            return result;
        }

        /// <summary>The colour at normalised coordinates, blended from the four nearest pixels.</summary>
        public Color GetPixelBilinear(float u, float v)
        {
            // Coordinates outside 0..1 are clamped to the edge pixels here, whereas Unity follows
            // the texture's wrap mode.
            float fx = Mathf.Clamp(u * width - 0.5f, 0, width - 1), fy = Mathf.Clamp(v * height - 0.5f, 0, height - 1);
            int x0 = (int)fx, y0 = (int)fy, x1 = Math.Min(x0 + 1, width - 1), y1 = Math.Min(y0 + 1, height - 1);
            Color bottom = Color.Lerp(pixels[y0 * width + x0], pixels[y0 * width + x1], fx - x0);
            Color top = Color.Lerp(pixels[y1 * width + x0], pixels[y1 * width + x1], fx - x0);
            return Color.Lerp(bottom, top, fy - y0);
        }
    }

    public class Sprite : Object
    {
        public Rect rect { get; private set; }
        public Texture2D texture { get; private set; }

        public static Sprite Create(Texture2D texture, Rect rect, Vector2 pivot)
        {
            // The pivot is dropped in this stub, unlike Unity, where the sprite keeps it.
            return new Sprite { texture = texture, rect = rect };
        }
    }

    /// <summary>The legacy screen-space texture; nothing here reads its image.</summary>
    public class GUITexture : Behaviour
    {
    }

    public class TextMesh : Component
    {
        public string text;
        public Color color = Color.white;
    }

    public class Camera : Behaviour
    {
        public float fieldOfView = 60f;

        /// <summary>A screen point in 0..1 across the screen, as the device's screen is the camera's view.</summary>
        public Vector3 ScreenToViewportPoint(Vector3 position)
        {
            return new Vector3(position.x / Screen.width, position.y / Screen.height, position.z);
        }

        /// <summary>The first enabled camera tagged MainCamera.</summary>
        public static Camera main
        {
            get
            {
                foreach (GameObject go in EngineHost.SceneObjects())
                {
                    Camera c = go.GetComponent<Camera>();
                    if (c != null && c.enabled && go.activeInHierarchy && go.tag == "MainCamera") return c;
                }
                return null;
            }
        }
    }

    public struct WebCamDevice
    {
        public WebCamDevice(string name, bool isFrontFacing)
        {
            this.name = name;
            this.isFrontFacing = isFrontFacing;
        }

        public string name { get; }
        public bool isFrontFacing { get; }
    }

    /// <summary>A device's camera feed. The host lists the device's cameras in WebCamTexture.cameras.</summary>
    public class WebCamTexture : Texture
    {
        public static readonly List<WebCamDevice> cameras = new List<WebCamDevice>();

        public WebCamTexture(string deviceName, int requestedWidth, int requestedHeight, int requestedFPS)
        {
            // The requested size and rate are ignored and width and height stay 0, unlike Unity,
            // which reports the camera's real size once it plays.
            this.deviceName = deviceName;
        }

        public static WebCamDevice[] devices { get { return cameras.ToArray(); } }
        public string deviceName { get; }
        public bool isPlaying { get; private set; }

        public void Play() { isPlaying = true; }
    }
}
