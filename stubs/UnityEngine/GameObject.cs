// Stand-in for the Unity engine: objects, components and behaviours as scripts see them.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public class Object
    {
        public virtual string name { get; set; }
    }

    public sealed class GameObject : Object
    {
        readonly List<Component> components = new List<Component>();
        bool active = true;

        public string tag = "Untagged";
        public Transform transform { get; }

        public GameObject(string name = "GameObject", Transform parent = null)
        {
            this.name = name;
            transform = AddComponent<Transform>();
            transform.parent = parent;
            Engine.objects.Add(this);
        }

        public bool activeSelf => active;
        public bool activeInHierarchy => active && (transform.parent == null || transform.parent.gameObject.activeInHierarchy);

        public void SetActive(bool value)
        {
            if (active == value)
                return;
            bool wasShown = activeInHierarchy;
            active = value;
            // Writes a show or hide line through Engine.Log on each change, which Unity's
            // SetActive does not do.
            Engine.Log((value ? "show " : "hide ") + name);
            if (value && !wasShown && activeInHierarchy)
            {
                foreach (var go in Engine.objects.ToArray())
                    if (go.activeInHierarchy && go.transform.IsChildOf(transform))
                        foreach (var animator in go.GetComponents<Animator>())
                            animator.Restart();
                Engine.WakeActive();
            }
        }

        public T AddComponent<T>() where T : Component
        {
            var c = (T)Activator.CreateInstance(typeof(T), true);
            c.gameObject = this;
            components.Add(c);
            if (c is MonoBehaviour)
                Engine.WakeActive();
            return c;
        }

        public T GetComponent<T>() where T : Component => components.OfType<T>().FirstOrDefault();
        public T[] GetComponents<T>() where T : Component => components.OfType<T>().ToArray();

        public Animation animation => GetComponent<Animation>();
        public Collider2D collider2D => GetComponent<Collider2D>();
        public ParticleSystem particleSystem => GetComponent<ParticleSystem>();

        /// <summary>Calls the method by name, private too, on every behaviour of this object.</summary>
        public void SendMessage(string methodName, SendMessageOptions options = SendMessageOptions.RequireReceiver)
        {
            bool received = false;
            foreach (var b in GetComponents<MonoBehaviour>())
                received |= Engine.Call(b, methodName);
            if (!received && options == SendMessageOptions.RequireReceiver)
                Debug.LogError("SendMessage " + methodName + " has no receiver on " + name);
        }

        public static GameObject Find(string name) =>
            Engine.objects.FirstOrDefault(go => go.name == name && go.activeInHierarchy);

        /// <summary>
        /// Any tag gives its matching active objects or an empty array, whereas Unity throws a
        /// UnityException for a tag not defined in its tag list.
        /// </summary>
        public static GameObject[] FindGameObjectsWithTag(string tag) =>
            Engine.objects.Where(go => go.tag == tag && go.activeInHierarchy).ToArray();
    }

    public enum SendMessageOptions { RequireReceiver, DontRequireReceiver }

    public class Component : Object
    {
        public GameObject gameObject { get; internal set; }
        public Transform transform => gameObject.transform;
        public override string name { get => gameObject.name; set => gameObject.name = value; }

        public T GetComponent<T>() where T : Component => gameObject.GetComponent<T>();
        public void SendMessage(string methodName, SendMessageOptions options = SendMessageOptions.RequireReceiver) =>
            gameObject.SendMessage(methodName, options);

        public Animation animation => gameObject.animation;
        public Collider2D collider2D => gameObject.collider2D;
        public ParticleSystem particleSystem => gameObject.particleSystem;
    }

    public sealed class Transform : Component
    {
        readonly List<Transform> children = new List<Transform>();
        Transform parentTransform;

        /// <summary>
        /// This is one stored position that does not follow the parent: moving a parent here leaves
        /// its children where they were, while in Unity the children's world positions move with
        /// it.
        /// </summary>
        public Vector3 position;
        public Quaternion rotation = Quaternion.identity;

        public Transform parent
        {
            get => parentTransform;
            set
            {
                parentTransform?.children.Remove(this);
                parentTransform = value;
                value?.children.Add(this);
            }
        }

        public int childCount => children.Count;
        public Transform GetChild(int index) => children[index];
        public bool IsChildOf(Transform other) => this == other || (parent != null && parent.IsChildOf(other));
    }

    public class Behaviour : Component
    {
        public bool enabled = true;
        public bool isActiveAndEnabled => enabled && gameObject.activeInHierarchy;
    }

    public class MonoBehaviour : Behaviour
    {
        internal bool awoken, started;

        public Coroutine StartCoroutine(IEnumerator routine)
        {
            var c = new Coroutine(this, routine);
            Engine.coroutines.Add(c);
            c.Advance();
            return c;
        }

        public void StopAllCoroutines()
        {
            foreach (var c in Engine.coroutines)
                if (c.owner == this)
                    c.done = true;
        }

        public void Invoke(string methodName, float time) => Engine.invokes.Add((this, methodName, Engine.time + time));

        public static void print(object message) => Debug.Log(message);
    }

    public class YieldInstruction { }

    public sealed class WaitForSeconds : YieldInstruction
    {
        internal readonly float seconds;
        public WaitForSeconds(float seconds) { this.seconds = seconds; }
    }

    [AttributeUsage(AttributeTargets.Field)]
    public sealed class HideInInspector : Attribute { }

    public class UnityException : Exception
    {
        public UnityException(string message) : base(message) { }
    }
}
