// Stand-in for the Unity engine: the frame loop that Unity runs. It holds the scene's objects, calls
// Awake, Start and Update, resumes coroutines and Invokes, and keeps a simulated clock.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Diagnostics;
using System.Linq;
using System.Reflection;
using System.Threading;

namespace UnityEngine
{
    public static class Engine
    {
        /// <summary>Seconds per frame.</summary>
        public static float frameTime = 1f / 50f;
        /// <summary>Sleep so that frames keep pace with the wall clock, as on a device.</summary>
        public static bool realTime;
        /// <summary>Print a line whenever something a player would see or hear changes.</summary>
        public static bool trace;
        public static bool running { get; private set; }

        internal static readonly List<GameObject> objects = new List<GameObject>();
        internal static readonly List<Coroutine> coroutines = new List<Coroutine>();
        internal static readonly List<(MonoBehaviour target, string method, double at)> invokes = new List<(MonoBehaviour, string, double)>();
        internal static double time;
        internal static int frame;
        static readonly Stopwatch clock = new Stopwatch();

        /// <summary>Empties the scene for a new one: objects, coroutines, invokes, time and input.</summary>
        public static void Clear()
        {
            objects.Clear();
            coroutines.Clear();
            invokes.Clear();
            time = 0;
            frame = 0;
            running = false;
            Time.deltaTime = 0;
            Input.Reset();
            Application.lastOpenedURL = null;
        }

        /// <summary>For the host: the object of that name, shown or hidden.</summary>
        public static GameObject Find(string name) => objects.FirstOrDefault(go => go.name == name);

        /// <summary>The scene starts: Awake on every behaviour of an active object, in the order added.</summary>
        public static void Play()
        {
            running = true;
            clock.Restart();
            WakeActive();
        }

        internal static void WakeActive()
        {
            if (!running)
                return;
            foreach (var b in Behaviours())
                if (!b.awoken && b.gameObject.activeInHierarchy)
                {
                    b.awoken = true;
                    Call(b, "Awake");
                }
        }

        /// <summary>One frame: input, Start, Update, Invoke, coroutines, then animators.</summary>
        public static void Step(float dt = 0)
        {
            if (dt <= 0)
                dt = frameTime;
            if (realTime)
            {
                var due = TimeSpan.FromSeconds(time + dt) - clock.Elapsed;
                if (due > TimeSpan.Zero)
                    Thread.Sleep(due);
            }
            frame++;
            time += dt;
            Time.deltaTime = dt;
            Input.NextFrame();

            var behaviours = Behaviours();
            foreach (var b in behaviours)
                if (b.awoken && !b.started && b.isActiveAndEnabled)
                {
                    b.started = true;
                    Call(b, "Start");
                }
            foreach (var b in behaviours)
                if (b.started && b.isActiveAndEnabled)
                    Call(b, "Update");

            foreach (var inv in invokes.ToArray())
                if (inv.at <= time + 1e-6)
                {
                    invokes.Remove(inv);
                    Call(inv.target, inv.method);
                }

            foreach (var c in coroutines.ToArray())
                if (!c.done && c.Ready())
                    c.Advance();
            coroutines.RemoveAll(c => c.done);

            foreach (var go in objects.ToArray())
                foreach (var a in go.GetComponents<Animator>())
                    a.Advance(dt);
        }

        /// <summary>Steps frames until that many seconds of scene time have passed.</summary>
        public static void Run(float seconds)
        {
            double end = time + seconds - 1e-6;
            while (time < end)
                Step();
        }

        static List<MonoBehaviour> Behaviours()
        {
            var list = new List<MonoBehaviour>();
            foreach (var go in objects.ToArray())
                list.AddRange(go.GetComponents<MonoBehaviour>());
            return list;
        }

        /// <summary>Calls a method without parameters by name, private too; one that returns IEnumerator runs as a coroutine.</summary>
        internal static bool Call(MonoBehaviour target, string name)
        {
            MethodInfo m = null;
            for (var t = target.GetType(); m == null && t != typeof(MonoBehaviour); t = t.BaseType)
                m = t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)
                    .FirstOrDefault(x => x.Name == name && x.GetParameters().Length == 0);
            if (m == null)
                return false;
            object result;
            try
            {
                result = m.Invoke(target, null);
            }
            catch (TargetInvocationException e)
            {
                Debug.LogError(e.InnerException);
                return true;
            }
            if (result is IEnumerator routine)
                target.StartCoroutine(routine);
            return true;
        }

        internal static void Log(string what)
        {
            if (trace && running)
                Console.WriteLine($"[{time,7:0.00}] {what}");
        }
    }

    public sealed class Coroutine : YieldInstruction
    {
        internal readonly MonoBehaviour owner;
        internal readonly IEnumerator routine;
        internal bool done;
        object waitingOn;
        int yieldFrame;
        double resumeAt;

        internal Coroutine(MonoBehaviour owner, IEnumerator routine)
        {
            this.owner = owner;
            this.routine = routine;
        }

        internal bool Ready()
        {
            switch (waitingOn)
            {
                case WaitForSeconds _: return Engine.time + 1e-6 >= resumeAt;
                case WWW www: return www.isDone;
                case Coroutine inner: return inner.done;
                default: return Engine.frame > yieldFrame;
            }
        }

        internal void Advance()
        {
            bool more;
            try
            {
                more = routine.MoveNext();
            }
            catch (Exception e)
            {
                Debug.LogError(e);
                more = false;
            }
            if (done || !more)
            {
                done = true;
                return;
            }
            waitingOn = routine.Current;
            yieldFrame = Engine.frame;
            if (waitingOn is WaitForSeconds wait)
                resumeAt = Engine.time + wait.seconds;
            else if (waitingOn is IEnumerator nested)
                waitingOn = owner.StartCoroutine(nested);
        }
    }
}
