// Stand-in for the Unity engine: the built-in components the scripts drive. Nothing is drawn or
// heard; each keeps the state a player would see and the trace tells of every change.
using System.Collections.Generic;

namespace UnityEngine
{
    public struct AnimatorStateInfo
    {
        public float normalizedTime;
        public int fullPathHash;
    }

    /// <summary>Every state lasts one second; normalizedTime grows while the object is shown.</summary>
    public sealed class Animator : Behaviour
    {
        static readonly Dictionary<int, string> names = new Dictionary<int, string>();
        readonly Dictionary<int, int> integers = new Dictionary<int, int>();
        AnimatorStateInfo state;

        /// <summary>The state the animator enters when its object is shown.</summary>
        public int defaultState;

        public static int StringToHash(string name)
        {
            unchecked
            {
                int hash = (int)2166136261;
                foreach (char ch in name)
                    hash = (hash ^ ch) * 16777619;
                names[hash] = name;
                return hash;
            }
        }

        public static string NameOf(int hash) => names.TryGetValue(hash, out var n) ? n : hash.ToString();

        public void Play(int stateNameHash, int layer = -1, float normalizedTime = 0f)
        {
            state.fullPathHash = stateNameHash;
            state.normalizedTime = normalizedTime;
            Engine.Log("animator " + name + " plays " + NameOf(stateNameHash));
        }

        public AnimatorStateInfo GetCurrentAnimatorStateInfo(int layerIndex) => state;

        public void SetInteger(int id, int value) => integers[id] = value;
        public int GetInteger(int id) => integers.TryGetValue(id, out var v) ? v : 0;

        internal void Restart()
        {
            state.fullPathHash = defaultState;
            state.normalizedTime = 0f;
        }

        internal void Advance(float dt)
        {
            if (isActiveAndEnabled)
                state.normalizedTime += dt;
        }
    }

    public sealed class Animation : Behaviour
    {
        /// <summary>The default clip, played by Play().</summary>
        public string clip = "";
        public string lastPlayed;

        public bool Play() => Play(clip);

        public bool Play(string animation)
        {
            lastPlayed = animation;
            Engine.Log("animation " + name + " plays " + animation);
            return true;
        }
    }

    public sealed class ParticleSystem : Component
    {
        public bool isPlaying;

        public void Play()
        {
            isPlaying = true;
            Engine.Log("particles " + name + " play");
        }
    }

    public sealed class AudioSource : Behaviour
    {
        public bool isPlaying { get; private set; }

        public void Play()
        {
            isPlaying = true;
            Engine.Log("sound " + name + " plays");
        }

        public void Stop()
        {
            if (isPlaying)
                Engine.Log("sound " + name + " stops");
            isPlaying = false;
        }
    }

    /// <summary>One screen pixel is one world unit.</summary>
    public sealed class Camera : Behaviour
    {
        public static Camera main
        {
            get
            {
                foreach (var go in GameObject.FindGameObjectsWithTag("MainCamera"))
                    if (go.GetComponent<Camera>() is Camera c && c.enabled)
                        return c;
                return null;
            }
        }

        public Ray ScreenPointToRay(Vector3 position) =>
            new Ray(new Vector3(position.x, position.y, transform.position.z), new Vector3(0, 0, 1));

        public Vector3 ScreenToWorldPoint(Vector3 position) => position;
    }

    /// <summary>A box of the given size around its object's position.</summary>
    public class Collider2D : Behaviour
    {
        public Vector2 size = new Vector2(1, 1);

        internal bool Holds(Vector2 point)
        {
            var p = transform.position;
            return System.Math.Abs(point.x - p.x) <= size.x / 2 && System.Math.Abs(point.y - p.y) <= size.y / 2;
        }
    }

    public struct RaycastHit2D
    {
        public Collider2D collider;
        public Transform transform => collider != null ? collider.transform : null;
    }

    public static class Physics2D
    {
        /// <summary>Hits the first enabled collider of a shown object whose box holds the point.</summary>
        public static RaycastHit2D Raycast(Vector2 origin, Vector2 direction)
        {
            foreach (var go in Engine.objects)
                if (go.activeInHierarchy && go.GetComponent<Collider2D>() is Collider2D c && c.enabled && c.Holds(origin))
                    return new RaycastHit2D { collider = c };
            return new RaycastHit2D();
        }
    }
}
