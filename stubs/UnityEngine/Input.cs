// Stand-in for the Unity engine: input the host sets each frame (one touch that the mouse
// follows, and keys).
using System.Collections.Generic;

namespace UnityEngine
{
    public enum TouchPhase
    {
        Began,
        Moved,
        Stationary,
        Ended,
        Canceled
    }

    public enum KeyCode
    {
        None = 0,
        Escape = 27
    }

    public struct Touch
    {
        public TouchPhase phase;
        public Vector2 position;   // screen pixels, y up
    }

    public static class Input
    {
        private static bool _touching;
        private static Touch _touch;
        private static readonly HashSet<KeyCode> _keys = new HashSet<KeyCode>();

        public static Vector3 mousePosition { get; private set; }

        public static int touchCount
        {
            get { return _touching ? 1 : 0; }
        }

        public static Touch[] touches
        {
            get { return _touching ? new[] { _touch } : new Touch[0]; }
        }

        public static bool anyKey
        {
            get { return _keys.Count > 0; }
        }

        // Host: the touch stays as set for the following frames until changed or cleared.
        public static void SetTouch(TouchPhase phase, Vector2 screenPosition)
        {
            _touching = true;
            _touch = new Touch { phase = phase, position = screenPosition };
            mousePosition = new Vector3(screenPosition.x, screenPosition.y, 0f);
        }

        // Host: no touch; the mouse keeps its last position.
        public static void ClearTouch()
        {
            _touching = false;
        }

        // Host: holds a key down or lets it go.
        public static void SetKey(KeyCode key, bool down)
        {
            if (down) _keys.Add(key); else _keys.Remove(key);
        }

        public static bool GetKey(KeyCode key)
        {
            return _keys.Contains(key);
        }

        public static bool GetMouseButtonDown(int button)
        {
            return button == 0 && _touching && _touch.phase == TouchPhase.Began;
        }

        public static bool GetMouseButtonUp(int button)
        {
            return button == 0 && _touching && _touch.phase == TouchPhase.Ended;
        }

        internal static void Reset()
        {
            _touching = false;
            _touch = new Touch();
            _keys.Clear();
            mousePosition = new Vector3(0f, 0f, 0f);
        }
    }
}
