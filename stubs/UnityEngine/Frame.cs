// Stand-in for the Unity engine: the frame runner the host calls (Engine), Time, coroutines,
// InvokeRepeating, and the GUI event of each OnGUI pass.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
    public static class Engine
    {
        internal static readonly List<GameObject> gameObjects = new List<GameObject>();
        internal static readonly List<Behaviour> behaviours = new List<Behaviour>();   // creation order
        private static readonly List<Routine> routines = new List<Routine>();
        private static readonly List<Repeat> repeats = new List<Repeat>();
        private static readonly Dictionary<(Type, string), MethodInfo> messageCache = new Dictionary<(Type, string), MethodInfo>();

        private sealed class Routine
        {
            public MonoBehaviour owner;
            public readonly Stack<IEnumerator> stack = new Stack<IEnumerator>();
            public object waitingOn;
            public int yieldFrame;
            public bool finished;
        }

        private sealed class Repeat
        {
            public MonoBehaviour owner;
            public MethodInfo method;
            public float next;
            public float rate;
        }

        public static void RunFrame()
        {
            // Every frame is a fixed 1/60 s, so time is frameCount / 60; Unity measures real
            // elapsed time.
            Time.deltaTime = 1f / 60f;
            Time.frameCount++;
            Time.time = Time.frameCount / 60f;
            GUI.ClearLabels();

            // Start and Update go to the behaviours live when the frame begins.
            List<MonoBehaviour> updating = LiveWith(null);
            foreach (MonoBehaviour b in updating)
                if (b.live && !b.started) { b.started = true; Send(b, "Start"); }
            foreach (MonoBehaviour b in updating)
            {
                if (!b.live) continue;
                if (!b.started) { b.started = true; Send(b, "Start"); if (!b.live) continue; }
                Send(b, "Update");
            }

            foreach (Routine r in routines.ToArray())
            {
                if (r.finished || r.yieldFrame >= Time.frameCount) continue;
                if (r.waitingOn is WaitForEndOfFrame) continue;
                if (r.waitingOn is WWW www && !www.isDone) continue;
                Step(r);
            }

            float halfFrame = Time.deltaTime / 2f;
            foreach (Repeat rep in repeats.ToArray())
            {
                if (rep.owner.destroyed || Time.time < rep.next - halfFrame) continue;
                if (rep.rate > 0f) rep.next += rep.rate; else repeats.Remove(rep);
                rep.method.Invoke(rep.owner, BindingFlags.DoNotWrapExceptions, null, null, null);
            }

            // Sent to every live behaviour that has the method; Unity sends it only to scripts on
            // a rendering camera.
            foreach (MonoBehaviour b in LiveWith("OnPostRender"))
            {
                if (!b.live) continue;
                if (Send(b, "OnPostRender") is IEnumerator routine)
                    StartCoroutine(b, routine);
            }

            // Only a Layout and a Repaint pass each frame; Unity also calls OnGUI for input
            // events.
            Event.current.type = EventType.Layout;
            foreach (MonoBehaviour b in LiveWith("OnGUI"))
                if (b.live) Send(b, "OnGUI");
            Event.current.type = EventType.Repaint;
            foreach (MonoBehaviour b in LiveWith("OnGUI"))
                if (b.live) Send(b, "OnGUI");

            foreach (Routine r in routines.ToArray())
                if (!r.finished && r.waitingOn is WaitForEndOfFrame) Step(r);
        }

        // Destroys every GameObject (without sending OnDisable) and puts the engine back to its
        // start state, so a test can build a fresh scene.
        public static void Reset()
        {
            foreach (GameObject go in gameObjects)
            {
                go.destroyed = true;
                foreach (Component c in go.components) c.destroyed = true;
            }
            gameObjects.Clear();
            behaviours.Clear();
            routines.Clear();
            repeats.Clear();
            Camera.ResetMain();
            GUI.Reset();
            Input.Reset();
            Time.Reset();
            Screen.Reset();
            Application.Reset();
            Event.current.type = EventType.Layout;
        }

        private static List<MonoBehaviour> LiveWith(string message)
        {
            List<MonoBehaviour> list = new List<MonoBehaviour>();
            foreach (Behaviour b in behaviours)
                if (b.live && b is MonoBehaviour mb && (message == null || FindMethod(b.GetType(), message) != null))
                    list.Add(mb);
            return list;
        }

        internal static MethodInfo FindMethod(Type type, string name)
        {
            if (messageCache.TryGetValue((type, name), out MethodInfo found)) return found;
            const BindingFlags flags = BindingFlags.DeclaredOnly | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance;
            for (Type t = type; t != null && found == null; t = t.BaseType)
                found = t.GetMethod(name, flags, null, Type.EmptyTypes, null);
            messageCache[(type, name)] = found;
            return found;
        }

        // Calls a message method if the behaviour has one; returns what it returned.
        internal static object Send(Behaviour target, string message)
        {
            MethodInfo m = FindMethod(target.GetType(), message);
            return m?.Invoke(target, BindingFlags.DoNotWrapExceptions, null, null, null);
        }

        internal static void StartCoroutine(MonoBehaviour owner, IEnumerator routine)
        {
            Routine r = new Routine { owner = owner };
            r.stack.Push(routine);
            routines.Add(r);
            Step(r);
        }

        // Runs the coroutine until its next yield; a yielded IEnumerator runs as a sub-coroutine.
        private static void Step(Routine r)
        {
            while (!r.finished)
            {
                if (r.stack.Count == 0) { Finish(r); return; }
                IEnumerator top = r.stack.Peek();
                if (!top.MoveNext()) { r.stack.Pop(); continue; }
                if (r.finished) return;
                if (top.Current is IEnumerator nested) { r.stack.Push(nested); continue; }
                r.waitingOn = top.Current;
                r.yieldFrame = Time.frameCount;
                return;
            }
        }

        private static void Finish(Routine r)
        {
            r.finished = true;
            routines.Remove(r);
        }

        internal static void StopCoroutines(Behaviour owner)
        {
            foreach (Routine r in routines.ToArray())
                if (ReferenceEquals(r.owner, owner)) Finish(r);
        }

        internal static void AddInvoke(MonoBehaviour owner, string methodName, float time, float repeatRate)
        {
            MethodInfo m = FindMethod(owner.GetType(), methodName);
            if (m == null)
            {
                Console.Error.WriteLine("Trying to Invoke method: " + owner.GetType().Name + "." + methodName + " couldn't be called.");
                return;
            }
            repeats.Add(new Repeat { owner = owner, method = m, next = Time.time + time, rate = repeatRate });
        }

        internal static void StopInvokes(Behaviour owner)
        {
            repeats.RemoveAll(r => ReferenceEquals(r.owner, owner));
        }
    }

    public static class Time
    {
        public static float deltaTime { get; internal set; } = 1f / 60f;
        public static float time { get; internal set; }
        public static int frameCount { get; internal set; }

        internal static void Reset()
        {
            deltaTime = 1f / 60f;
            time = 0f;
            frameCount = 0;
        }
    }

    public class WaitForEndOfFrame
    {
    }

    public enum EventType
    {
        Layout,
        Repaint
    }

    public class Event
    {
        public static Event current { get; } = new Event();

        public EventType type { get; set; } = EventType.Layout;
    }
}
