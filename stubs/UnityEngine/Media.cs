// Stand-in of the Unity engine (not Unity's code): renderers, particles, sound, animation and the
// camera. Nothing is drawn and no sound is played; each keeps the state that the scripts read.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public class Sprite : Object { }
    public class Material : Object { }

    public struct Bounds
    {
        public Vector3 center, size;
        public Bounds(Vector3 center, Vector3 size) { this.center = center; this.size = size; }
    }

    public class Renderer : Component
    {
        public bool enabled = true;
        public string sortingLayerName = "Default";
        public int sortingOrder;
        public Material material;
        /// <summary>A placeholder's box: one unit square at the object's scale.</summary>
        public Bounds bounds => new Bounds(transform.position, new Vector3(Math.Abs(transform.localScale.x), Math.Abs(transform.localScale.y), 0));
    }

    public class SpriteRenderer : Renderer
    {
        public Sprite sprite;
        public Color color = Color.white;
    }

    public class ParticleSystem : Component
    {
        public bool loop;
        public bool playOnAwake = true;
        /// <summary>Seconds of one cycle.</summary>
        public float duration = 1;
        [NonSerialized] bool playing;
        [NonSerialized] float elapsed;
        public bool isPlaying => playing;
        public void Play() { playing = true; elapsed = 0; }
        public void Stop() => playing = false;

        /// <summary>A looping system starts a new cycle; any other stops at the end of its cycle.</summary>
        internal void Advance(float dt)
        {
            if (!playing) return;
            elapsed += dt;
            if (elapsed < duration) return;
            if (loop) elapsed -= duration; else playing = false;
        }
    }

    public class AudioSource : Behaviour
    {
        public float volume = 1;
        [NonSerialized] bool playing;
        /// <summary>How often Play was called, for the host to read.</summary>
        [NonSerialized] public int playCount;
        public bool isPlaying => playing;
        public void Play() { playing = true; playCount++; }
        public void Stop() => playing = false;
    }

    public enum AnimatorUpdateMode { Normal, UnscaledTime }

    /// <summary>
    /// Plays clips by state, bool or trigger name. The host gives each clip its length and the methods its
    /// events call; a clip sends them spread over its length, the last at its end. A state played or a
    /// trigger set plays its clip once; a bool's clip starts again at its end while the bool is true.
    /// </summary>
    public class Animator : Behaviour
    {
        public AnimatorUpdateMode updateMode;
        Dictionary<string, (float length, string[] events)> clips = new Dictionary<string, (float, string[])>();
        [NonSerialized] Dictionary<string, bool> bools = new Dictionary<string, bool>();
        class Run { public string clip; public float at; }
        [NonSerialized] List<Run> running = new List<Run>();
        /// <summary>The last state played, for the host to read.</summary>
        [NonSerialized] public string state;

        /// <summary>Host hook: the clip that a state, bool or trigger of this name plays.</summary>
        public void SetClip(string name, float length, params string[] events) => clips[name] = (length, events);

        public void Play(string stateName) { state = stateName; Begin(stateName); }
        public void SetTrigger(string name) => Begin(name);
        public bool GetBool(string name) => bools.TryGetValue(name, out bool v) && v;

        public void SetBool(string name, bool value)
        {
            bools[name] = value;
            if (value && !running.Any(r => r.clip == name)) Begin(name);
        }

        void Begin(string clip)
        {
            running.RemoveAll(r => r.clip == clip);
            if (clips.ContainsKey(clip)) running.Add(new Run { clip = clip });
        }

        internal void Advance()
        {
            if (!isActiveAndEnabled) return;
            float dt = updateMode == AnimatorUpdateMode.UnscaledTime ? Host.FrameTime : Time.deltaTime;
            foreach (var r in running.ToList())
            {
                if (!running.Contains(r)) continue;
                var (length, events) = clips[r.clip];
                float before = r.at;
                r.at += dt;
                for (int i = 0; i < events.Length; i++)
                {
                    float when = length * (i + 1) / events.Length;
                    if (before < when && r.at >= when)
                        foreach (var m in gameObject.components.OfType<MonoBehaviour>().ToList()) m.Send(events[i]);
                }
                if (r.at < length || !running.Contains(r)) continue;
                if (GetBool(r.clip)) r.at = 0; else running.Remove(r);
            }
        }
    }

    public class Camera : Behaviour
    {
        public float aspect = 16f / 9f;
        /// <summary>The active camera tagged MainCamera.</summary>
        public static Camera main => GameObject.FindGameObjectWithTag("MainCamera")?.GetComponent<Camera>();
        /// <summary>Screen points are world points here.</summary>
        public Vector3 ScreenToWorldPoint(Vector3 position) => position;
    }
}
