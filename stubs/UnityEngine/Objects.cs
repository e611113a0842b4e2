// Stand-in for the Unity engine: the object model (Object, GameObject, Component, Transform,
// Behaviour, MonoBehaviour, Camera, Text) and the message calls it makes to the game's scripts.
using System;
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
    public class Object
    {
        private string _name = "";
        internal bool destroyed;

        public virtual string name
        {
            get { return _name; }
            set { _name = value; }
        }

        // As in Unity, a destroyed object compares equal to null.
        public static bool operator ==(Object a, Object b)
        {
            bool aNull = a is null, bNull = b is null;
            if (aNull && bNull) return true;
            if (bNull) return a.destroyed;
            if (aNull) return b.destroyed;
            return ReferenceEquals(a, b);
        }

        public static bool operator !=(Object a, Object b)
        {
            return !(a == b);
        }

        public static implicit operator bool(Object o)
        {
            return !(o is null) && !o.destroyed;
        }

        public override bool Equals(object other)
        {
            return ReferenceEquals(this, other);
        }

        public override int GetHashCode()
        {
            return base.GetHashCode();
        }

        public override string ToString()
        {
            return name + " (" + GetType().Name + ")";
        }

        // Immediate here (Unity waits for the end of the frame).
        public static void Destroy(Object obj)
        {
            // A Transform is silently kept here; Unity logs an error instead.
            if (obj is null || obj.destroyed || obj is Transform) return;
            if (obj is GameObject go)
            {
                go.destroyed = true;
                foreach (Component c in go.components.ToArray())
                    DestroyComponent(c);
                Engine.gameObjects.Remove(go);
                return;
            }
            if (obj is Component comp)
            {
                comp.gameObject.components.Remove(comp);
                DestroyComponent(comp);
                return;
            }
            obj.destroyed = true;
        }

        private static void DestroyComponent(Component comp)
        {
            comp.destroyed = true;
            if (comp is Behaviour b)
            {
                // Sends OnDisable but never OnDestroy, which Unity also sends.
                b.Refresh();
                Engine.behaviours.Remove(b);
                Engine.StopInvokes(b);
            }
        }
    }

    public class GameObject : Object
    {
        internal readonly List<Component> components = new List<Component>();
        private bool _active = true;

        public GameObject() : this("New Game Object") { }

        public GameObject(string name)
        {
            this.name = name;
            Engine.gameObjects.Add(this);
            AddComponent<Transform>();
        }

        public Transform transform
        {
            get { return (Transform)components[0]; }
        }

        public bool activeSelf
        {
            get { return _active; }
        }

        public void SetActive(bool value)
        {
            if (destroyed || value == _active) return;
            _active = value;
            foreach (Component c in components.ToArray())
                if (c is Behaviour b) b.Refresh();
        }

        public T AddComponent<T>() where T : Component
        {
            T c = (T)Activator.CreateInstance(typeof(T), true);
            c.gameObject = this;
            components.Add(c);
            if (c is Behaviour b)
            {
                Engine.behaviours.Add(b);
                b.Refresh();
            }
            return c;
        }

        public T GetComponent<T>()
        {
            foreach (Component c in components)
                if (c is T found) return found;
            return default(T);
        }
    }

    public class Component : Object
    {
        public GameObject gameObject { get; internal set; }

        public Transform transform
        {
            get { return gameObject.transform; }
        }

        public override string name
        {
            get { return gameObject.name; }
            set { gameObject.name = value; }
        }
    }

    // Position only: rotation is identity and scale is one.
    public class Transform : Component
    {
        public Vector3 position;

        public Vector3 InverseTransformPoint(Vector3 point)
        {
            return point - position;
        }
    }

    public class Behaviour : Component
    {
        private bool _enabled = true;
        internal bool awoken;
        internal bool live;     // OnEnable sent and OnDisable not yet
        internal bool started;

        public bool enabled
        {
            get { return _enabled; }
            set
            {
                if (value == _enabled) return;
                _enabled = value;
                Refresh();
            }
        }

        // Brings Awake / OnEnable / OnDisable up to date with the object's state.
        internal void Refresh()
        {
            bool active = !destroyed && gameObject.activeSelf;
            if (active && !awoken)
            {
                awoken = true;
                Engine.Send(this, "Awake");
                active = !destroyed && gameObject.activeSelf;
            }
            // As in Unity, deactivating the object or destroying the behaviour stops its
            // coroutines; disabling the behaviour does not.
            if (!active) Engine.StopCoroutines(this);
            bool shouldBeLive = active && awoken && _enabled;
            if (shouldBeLive == live) return;
            live = shouldBeLive;
            Engine.Send(this, live ? "OnEnable" : "OnDisable");
        }
    }

    public class MonoBehaviour : Behaviour
    {
        public void StartCoroutine(IEnumerator routine)
        {
            Engine.StartCoroutine(this, routine);
        }

        public void InvokeRepeating(string methodName, float time, float repeatRate)
        {
            Engine.AddInvoke(this, methodName, time, repeatRate);
        }
    }

    // One default camera: world origin at the screen centre, one world unit per pixel.
    public class Camera : Behaviour
    {
        private static Camera _main;

        public static Camera main
        {
            get
            {
                // Creates a camera when none exists; Unity returns null when no enabled camera is
                // tagged MainCamera.
                if (_main == null)
                    _main = new GameObject("Main Camera").AddComponent<Camera>();
                return _main;
            }
        }

        internal static void ResetMain()
        {
            _main = null;
        }

        public Vector3 WorldToScreenPoint(Vector3 p)
        {
            return new Vector3(p.x + Screen.width / 2f, p.y + Screen.height / 2f, p.z);
        }

        public Vector3 ScreenToWorldPoint(Vector3 p)
        {
            return new Vector3(p.x - Screen.width / 2f, p.y - Screen.height / 2f, p.z);
        }
    }

    public class Text : Component
    {
    }
}
