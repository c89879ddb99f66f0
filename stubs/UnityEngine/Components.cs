// Stand-in for the Unity engine: physics, rendering, animation, audio and camera components, written
// from what the game's scripts call. Not Unity's code.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    [Flags]
    public enum RigidbodyConstraints
    {
        None = 0,
        FreezePositionX = 2,
        FreezePositionY = 4,
        FreezePositionZ = 8,
        FreezeRotationX = 16,
        FreezeRotationY = 32,
        FreezeRotationZ = 64,
        FreezePosition = 14,
        FreezeRotation = 112,
        FreezeAll = 126
    }

    /// <summary>
    /// Unlike Unity, where useGravity starts true, bodies here have no gravity, mass or drag.
    /// </summary>
    public class Rigidbody : Component
    {
        public Vector3 velocity;
        public Vector3 angularVelocity;
        public RigidbodyConstraints constraints;
        public bool isKinematic;

        // A plain force on a body of mass 1 over one physics step.
        public void AddForce(float x, float y, float z)
        {
            velocity += new Vector3(x, y, z) * Time.unscaledStep;
        }
    }

    public class Collider : Component
    {
        public bool enabled = true;
        public bool isTrigger;
    }

    public class BoxCollider : Collider
    {
        public Vector3 center;
        public Vector3 size = new Vector3(1, 1, 1);
    }

    public class Collision
    {
        public GameObject gameObject { get; internal set; }
    }

    public class Sprite : Object { }

    public class SpriteRenderer : Component
    {
        public bool enabled = true;
        public Sprite sprite;
        public Color color = Color.white;
        public int sortingOrder;
    }

    public class AnimationClip : Object { }

    public class Animation : Behaviour
    {
        public AnimationClip clip;
        internal string playing;

        public bool Play() { return Play(clip == null ? null : clip.name); }
        public bool Play(string animation)
        {
            playing = animation;
            // Any non-null name counts as playing here, while Unity returns false when no clip has
            // that name.
            return animation != null;
        }
        public bool IsPlaying(string animation) { return playing != null && playing == animation; }
    }

    public class Animator : Behaviour
    {
        internal Dictionary<string, object> parameters = new Dictionary<string, object>();
        // Events of the clips this animator plays, given by the host: see Host.AddClipEvent.
        internal List<Host.ClipEvent> clipEvents = new List<Host.ClipEvent>();
        internal bool live;
        public float speed = 1f;

        public void SetBool(string name, bool value)
        {
            bool was = GetBool(name);
            parameters[name] = value;
            if (value && !was && live)
            {
                Host.ClipStarted(this, name);
            }
        }
        public bool GetBool(string name) { return parameters.TryGetValue(name, out object v) && (bool)v; }
        public void SetInteger(string name, int value) { parameters[name] = value; }
        public int GetInteger(string name) { return parameters.TryGetValue(name, out object v) ? (int)v : 0; }
    }

    public class AudioClip : Object { }

    public class AudioSource : Behaviour
    {
        public AudioClip clip;
        public bool loop;
        public float volume = 1f;

        /// <summary>
        /// This only records the clip's name in Host.sounds. Unlike Unity, nothing plays, and
        /// volume and loop go unused.
        /// </summary>
        public void Play() { Host.Played(clip); }

        public static void PlayClipAtPoint(AudioClip clip, Vector3 position) { Host.Played(clip); }
    }

    public class Camera : Behaviour
    {
        // The active object tagged "MainCamera" that has a Camera.
        public static Camera main { get { return Host.MainCamera(); } }
    }
}
