// Stand-in for Unity's built-in components (UnityEngine: Animator, AudioSource, AudioClip, ParticleSystem,
// Renderer, SpriteRenderer, MeshRenderer, Camera, Canvas, Sprite, Texture). Unity is the host and is not
// rebuilt: these keep the state that the scripts set and read; nothing is drawn or heard, and the art is blank.
using System.Collections.Generic;

namespace UnityEngine
{
    // No clips: the parameters and the current state are kept; clip events are fired by the host.
    public class Animator : Behaviour
    {
        readonly Dictionary<string, bool> bools = new Dictionary<string, bool>();
        readonly Dictionary<string, float> floats = new Dictionary<string, float>();
        readonly HashSet<string> triggers = new HashSet<string>();
        string state = "";

        public void SetBool(string name, bool value) { bools[name] = value; }
        public bool GetBool(string name) { bool v; return bools.TryGetValue(name, out v) && v; }
        public void SetFloat(string name, float value) { floats[name] = value; }
        public float GetFloat(string name) { float v; return floats.TryGetValue(name, out v) ? v : 0f; }
        public void SetTrigger(string name) { triggers.Add(name); }
        public void ResetTrigger(string name) { triggers.Remove(name); }
        public bool GetTrigger(string name) { return triggers.Contains(name); }
        public void Play(string stateName) { state = stateName; }
        public AnimatorStateInfo GetCurrentAnimatorStateInfo(int layerIndex) { return new AnimatorStateInfo(state); }
    }

    public struct AnimatorStateInfo
    {
        readonly string state;
        public AnimatorStateInfo(string state) { this.state = state; }
        public bool IsName(string name) { return state == name; }
    }

    public class AudioClip : Object
    {
        public AudioClip(string name) { this.name = name; }
    }

    public class AudioSource : Behaviour
    {
        public AudioClip clip;
        public float pitch = 1f;
        public float volume = 1f;
        public bool isPlaying { get; private set; }
        public void Play() { isPlaying = true; }
        public void Stop() { isPlaying = false; }
    }

    public class ParticleSystem : Component
    {
        public int maxParticles = 1000;
        public bool isPlaying { get; private set; }
        public void Play() { isPlaying = true; }
    }

    public class Renderer : Component
    {
        bool on = true;
        public bool enabled { get { return on; } set { on = value; } }
    }

    public class SpriteRenderer : Renderer
    {
        public Color color = Color.white;
        public Sprite sprite;
        public int sortingOrder;
    }

    public class MeshRenderer : Renderer
    {
    }

    public class Sprite : Object
    {
        public Sprite(string name) { this.name = name; }
    }

    public class Texture : Object
    {
    }

    public class Canvas : Behaviour
    {
    }

    // Orthographic: maps world points to the pixels of Screen.width x Screen.height around its position.
    public class Camera : Behaviour
    {
        public float orthographicSize = 30f;
        public float aspect { get { return (float)Screen.width / Screen.height; } }
        public static Camera main { get { GameObject go = GameObject.FindGameObjectWithTag("MainCamera"); return go == null ? null : go.GetComponent<Camera>(); } }

        public Vector3 WorldToScreenPoint(Vector3 p)
        {
            Vector3 c = transform.position;
            float sx = (p.x - c.x) / (orthographicSize * aspect) * (Screen.width / 2f) + Screen.width / 2f;
            float sy = (p.y - c.y) / orthographicSize * (Screen.height / 2f) + Screen.height / 2f;
            return new Vector3(sx, sy, p.z - c.z);
        }
    }
}
