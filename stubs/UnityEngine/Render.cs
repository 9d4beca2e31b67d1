// A stand-in for the Unity engine: renderers and materials, cameras, lights, GUI elements,
// particle systems and a plain animator. Nothing is drawn; each keeps the state that scripts read.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public class Shader : Object
    {
        static readonly Dictionary<string, Shader> shaders = new Dictionary<string, Shader>();
        public static Shader Find(string name)
        {
            Shader s;
            // Any name yields a shader here, made and cached on first use; Unity's Shader.Find
            // returns null for a shader it cannot find.
            if (!shaders.TryGetValue(name, out s)) shaders[name] = s = new Shader { name = name };
            return s;
        }
    }

    public class Texture : Object { }
    public class Texture2D : Texture { public Texture2D(string name) { this.name = name; } }
    public class Sprite : Object { public Sprite(string name) { this.name = name; } }

    public class Material : Object
    {
        public Shader shader;
        readonly Dictionary<string, Color> colors = new Dictionary<string, Color>();
        readonly Dictionary<string, float> floats = new Dictionary<string, float>();
        readonly Dictionary<string, Texture> textures = new Dictionary<string, Texture>();
        public Material(Shader shader) { this.shader = shader; name = shader == null ? "Material" : shader.name; }
        public Material(Material source) : this(source.shader)
        {
            foreach (var p in source.colors) colors[p.Key] = p.Value;
            foreach (var p in source.floats) floats[p.Key] = p.Value;
            foreach (var p in source.textures) textures[p.Key] = p.Value;
        }
        internal Material Copy() { return new Material(this); }
        public Color color { get { return GetColor("_Color"); } set { SetColor("_Color", value); } }
        public Vector2 mainTextureScale = new Vector2(1f, 1f);
        public void SetColor(string n, Color c) { colors[n] = c; }
        public Color GetColor(string n) { Color c; return colors.TryGetValue(n, out c) ? c : Color.white; }
        public void SetFloat(string n, float f) { floats[n] = f; }
        public float GetFloat(string n) { float f; return floats.TryGetValue(n, out f) ? f : 0f; }
        public void SetTexture(string n, Texture t) { textures[n] = t; }
        public Texture GetTexture(string n) { Texture t; return textures.TryGetValue(n, out t) ? t : null; }
    }

    public class Renderer : Component
    {
        public bool enabled = true;
        Material[] mats = { new Material(Shader.Find("Standard")) };
        /// <summary>
        /// Reading material hands back the stored first material with no copy made, unlike Unity,
        /// where the getter instantiates a copy of the shared material for this renderer; here a
        /// renderer gets its own copies in OnCopied.
        /// </summary>
        public Material material { get { return mats[0]; } set { mats[0] = value; } }
        public Material[] materials { get { return mats; } set { mats = value; } }
        internal override void OnCopied() { mats = System.Array.ConvertAll(mats, m => m.Copy()); }
    }
    public class MeshRenderer : Renderer { }
    public class SkinnedMeshRenderer : Renderer { }
    public class TrailRenderer : Renderer { public float time = 1f; }
    public class SpriteRenderer : Renderer
    {
        public Sprite sprite;
        public Color color = Color.white;
    }

    public class Halo : Behaviour { }

    public class Camera : Behaviour
    {
        public static Camera main
        {
            get
            {
                foreach (GameObject g in GameObject.FindGameObjectsWithTag("MainCamera"))
                {
                    Camera c = g.GetComponent<Camera>();
                    if (c && c.enabled) return c;
                }
                return null;
            }
        }
    }

    public class Light : Behaviour
    {
    }

    public class GUIElement : Behaviour { }
    public class GUITexture : GUIElement
    {
        public Color color = new Color(0.5f, 0.5f, 0.5f, 0.5f);
        public Texture texture;
        public Rect pixelInset;
        // The pixel inset placed at the object's screen position (x and y read as fractions of the screen).
        public bool HitTest(Vector3 screenPosition)
        {
            Vector3 p = transform.position;
            Rect r = new Rect(p.x * Screen.width + pixelInset.x, p.y * Screen.height + pixelInset.y, pixelInset.width, pixelInset.height);
            return enabled && gameObject.activeInHierarchy && r.Contains(screenPosition);
        }
    }
    public class GUIText : GUIElement
    {
        public string text = "";
    }

    public enum ScaleMode { StretchToFill, ScaleAndCrop, ScaleToFit }
    public static class GUI
    {
        // What was drawn since the engine was reset: each texture's name.
        public static readonly List<string> Drawn = new List<string>();
        public static void DrawTexture(Rect position, Texture image, ScaleMode mode) { Drawn.Add(image == null ? "null" : image.name); }
    }

    // Alive for its duration after Play, or from creation.
    public class ParticleSystem : Component
    {
        public float duration = 1f;
        public bool loop;
        public float startLifetime = 1f, startSize = 1f, startSpeed = 5f, emissionRate = 10f;
        float playedAt = Time.time;
        bool stopped;
        public void Play() { playedAt = Time.time; stopped = false; }
        public void Stop() { stopped = true; }
        public bool isPlaying { get { return IsAlive(); } }
        /// <summary>
        /// Life is judged by the duration alone, with startLifetime playing no part, unlike Unity,
        /// where IsAlive stays true while any emitted particle still lives.
        /// </summary>
        public bool IsAlive() { return !stopped && (loop || Time.time - playedAt < duration); }
        internal override void OnCopied() { playedAt = Time.time; stopped = false; }
    }

    public enum AnimatorUpdateMode { Normal, AnimatePhysics, UnscaledTime }

    public struct AnimatorStateInfo
    {
        internal string state;
        public float normalizedTime { get; internal set; }
        public int nameHash { get { return Animator.StringToHash("Base Layer." + state); } }
        public bool IsName(string n) { return n == state || n == "Base Layer." + state; }
    }
    public struct AnimatorTransitionInfo { public float normalizedTime { get; internal set; } }

    // Keeps its parameters, speed and one current state, "Idle" at first. Play makes a state current;
    // nothing else changes it: the host plays a state to stand for the controller asset.
    public class Animator : Behaviour
    {
        Dictionary<string, bool> bools = new Dictionary<string, bool>();
        public float speed = 1f;
        public AnimatorUpdateMode updateMode;
        public string State { get; private set; }
        public float TransitionTime;
        float stateTime, lastUpdate = float.NaN;
        public Animator() { State = "Idle"; }

        public static int StringToHash(string name)
        {
            unchecked
            {
                int h = (int)2166136261;
                foreach (char c in name) h = (h ^ c) * 16777619;
                return h;
            }
        }
        public void SetBool(string n, bool v) { bools[n] = v; }
        public bool GetBool(string n) { bool v; return bools.TryGetValue(n, out v) && v; }
        public void Play(string state) { Advance(); State = state; stateTime = 0f; }
        void Advance()
        {
            float now = updateMode == AnimatorUpdateMode.UnscaledTime ? Time.unscaledTime : Time.time;
            if (!float.IsNaN(lastUpdate)) stateTime += (now - lastUpdate) * speed;
            lastUpdate = now;
        }
        public AnimatorStateInfo GetCurrentAnimatorStateInfo(int layer)
        {
            Advance();
            // normalizedTime here is the seconds spent in the state times speed, not the fraction
            // of a clip's length that Unity reports: with speed 1, 0.5 s in a state gives 0.5.
            return new AnimatorStateInfo { state = State, normalizedTime = stateTime };
        }
        public AnimatorTransitionInfo GetAnimatorTransitionInfo(int layer) { return new AnimatorTransitionInfo { normalizedTime = TransitionTime }; }
        internal override void OnCopied() { lastUpdate = float.NaN; bools = new Dictionary<string, bool>(bools); }
    }
}
