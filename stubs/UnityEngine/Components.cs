// Stand-in for Unity's built-in components UnityEngine.AudioSource, AudioListener, Animator,
// AnimatorStateInfo, ParticleSystem, Renderer, Camera, TextMesh and Skybox (engine API). They keep
// the state the code sets and reads and draw or play nothing. Not Unity's code.
using System.Collections.Generic;

namespace UnityEngine
{
    public class AudioListener : Behaviour
    {
        public static float volume { get; set; } = 1f;
        public static bool pause { get; set; }
    }

    public class AudioSource : Behaviour
    {
        bool playing;
        float playStart;

        public AudioClip clip { get; set; }
        public bool loop { get; set; }
        public float volume { get; set; } = 1f;

        // A clip that does not loop stops after its length (real time, as sound ignores timeScale).
        public bool isPlaying
        {
            get
            {
                if (!playing || clip == null) return false;
                if (!loop && Time.unscaledTime - playStart >= clip.length) playing = false;
                return playing;
            }
        }

        public float time { get { return isPlaying ? Time.unscaledTime - playStart : 0f; } }

        public void Play() { playing = true; playStart = Time.unscaledTime; }
        public void Pause() { playing = false; }
        public void Stop() { playing = false; }
    }

    public struct AnimatorStateInfo
    {
        internal string stateName;
        public float normalizedTime { get; internal set; }
        public float length { get; internal set; }
        public bool IsName(string name) { return stateName == name; }
    }

    public class Animator : Behaviour
    {
        readonly Dictionary<int, object> parameters = new Dictionary<int, object>();
        string state = "";
        float stateTime;

        public float speed { get; set; } = 1f;

        // FNV-1a of the name: the same name always gives the same id.
        public static int StringToHash(string name)
        {
            unchecked
            {
                uint h = 2166136261;
                foreach (char c in name) { h ^= c; h *= 16777619; }
                return (int)h;
            }
        }

        public void SetInteger(string name, int value) { parameters[StringToHash(name)] = value; }
        public void SetInteger(int id, int value) { parameters[id] = value; }
        public void SetBool(string name, bool value) { parameters[StringToHash(name)] = value; }
        public void SetBool(int id, bool value) { parameters[id] = value; }
        public bool GetBool(string name) { return GetBool(StringToHash(name)); }
        public bool GetBool(int id) { return parameters.TryGetValue(id, out object v) && v is bool b && b; }

        public void Play(string stateName) { state = stateName; stateTime = Time.time; }
        /// <summary>
        /// The fade time is ignored, so the state switches at once and restarts its clock, where
        /// Unity blends from the old state over transitionDuration.
        /// </summary>
        public void CrossFade(string stateName, float transitionDuration) { Play(stateName); }
        public void ForceStateNormalizedTime(float normalizedTime) { stateTime = Time.time - normalizedTime; }

        // State time runs at one normalized unit per second of animator time.
        public AnimatorStateInfo GetCurrentAnimatorStateInfo(int layerIndex)
        {
            // layerIndex is ignored and length is always 1, where Unity reports the clip's own
            // length per layer; normalizedTime here is seconds since Play times the current speed.
            return new AnimatorStateInfo { stateName = state, normalizedTime = (Time.time - stateTime) * speed, length = 1f };
        }
    }

    public class ParticleSystem : Component
    {
        bool playing;
        public bool isPlaying { get { return playing; } }
        public bool loop { get; set; }
        public void Play() { playing = true; }
        public void Stop() { playing = false; }
        public void Pause() { playing = false; }
    }

    public class Renderer : Component
    {
        internal bool enabledFlag = true;
        Material mat = new Material();

        public bool enabled { get { return enabledFlag; } set { enabledFlag = value; } }
        /// <summary>
        /// Here this depends only on the renderer being enabled and its object being active;
        /// Unity's isVisible also needs some camera to be drawing the renderer.
        /// </summary>
        public bool isVisible { get { return enabledFlag && gameObject.activeInHierarchy; } }
        public Material material { get { return mat; } set { mat = value; } }
        public int sortingOrder { get; set; }
    }

    public class Camera : Behaviour
    {
        /// <summary>
        /// Every camera here is orthographic; Unity's perspective projection is not imitated by the
        /// conversions below.
        /// </summary>
        internal float orthographicSize { get; set; } = 1f;

        // Orthographic projection: the camera's height spans 2 * orthographicSize world units
        // over the screen's height, centred on the camera.
        float UnitsPerPixel { get { return 2f * orthographicSize / Screen.height; } }

        public Vector3 WorldToScreenPoint(Vector3 position)
        {
            Vector3 local = transform.InverseTransformPoint(position);
            Vector3 s = transform.lossyScale;
            local = Vector3.Scale(local, s);
            float upp = UnitsPerPixel;
            return new Vector3(local.x / upp + Screen.width / 2f, local.y / upp + Screen.height / 2f, local.z);
        }

        public Vector3 ScreenToWorldPoint(Vector3 position)
        {
            float upp = UnitsPerPixel;
            Vector3 local = new Vector3((position.x - Screen.width / 2f) * upp, (position.y - Screen.height / 2f) * upp, position.z);
            Vector3 s = transform.lossyScale;
            local = new Vector3(s.x == 0 ? 0 : local.x / s.x, s.y == 0 ? 0 : local.y / s.y, s.z == 0 ? 0 : local.z / s.z);
            return transform.TransformPoint(local);
        }
    }

    public class TextMesh : Component
    {
        public string text { get; set; } = "";
        public Color color { get; set; } = Color.white;
        public int fontSize { get; set; }
        public Font font { get; set; }
    }

    public class Skybox : Behaviour
    {
        public Material material { get; set; }
    }
}
