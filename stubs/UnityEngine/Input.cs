// Stand-in for the Unity engine: Input, Touch, TouchPhase, KeyCode. The host or a test sets the
// input of the next frame; it is cleared after that frame (EngineLoop.Frame):
//   Input.PressKey(KeyCode k)              k is down (GetKeyDown) for one frame
//   Input.SetMouse(bool down, Vector3 pos) mouse position, and button 0 held for one frame;
//                                          GetMouseButtonDown/Up follow from the previous frame
//   Input.SetTouches(params Touch[] t)     the touches of one frame (touchCount, GetTouch)
//   Input.SetAxis(string name, float v)    an axis value (e.g. "Mouse ScrollWheel") for one frame
using System.Collections.Generic;

namespace UnityEngine
{
    public static class Input
    {
        static readonly HashSet<KeyCode> s_Keys = new HashSet<KeyCode>();
        static readonly Dictionary<string, float> s_Axes = new Dictionary<string, float>();
        static Touch[] s_Touches = new Touch[0];
        static bool s_Mouse, s_MouseLastFrame;
        static Vector3 s_MousePosition;

        public static void PressKey(KeyCode key) { s_Keys.Add(key); }
        public static void SetMouse(bool down, Vector3 position) { s_Mouse = down; s_MousePosition = position; }
        public static void SetTouches(params Touch[] touches) { s_Touches = touches ?? new Touch[0]; }
        public static void SetAxis(string axisName, float value) { s_Axes[axisName] = value; }

        internal static void EndFrame()
        {
            s_Keys.Clear();
            s_Axes.Clear();
            s_Touches = new Touch[0];
            s_MouseLastFrame = s_Mouse;
            s_Mouse = false;
        }

        public static bool GetKeyDown(KeyCode key) { return s_Keys.Contains(key); }

        public static Vector3 mousePosition { get { return s_MousePosition; } }
        public static bool GetMouseButton(int button) { return button == 0 && s_Mouse; }
        public static bool GetMouseButtonDown(int button) { return button == 0 && s_Mouse && !s_MouseLastFrame; }
        public static bool GetMouseButtonUp(int button) { return button == 0 && !s_Mouse && s_MouseLastFrame; }

        public static int touchCount { get { return s_Touches.Length; } }
        public static Touch GetTouch(int index) { return s_Touches[index]; }

        public static float GetAxis(string axisName) { return s_Axes.TryGetValue(axisName, out var v) ? v : 0f; }
    }

    public struct Touch
    {
        public int fingerId { get; set; }
        public Vector2 position { get; set; }
        public Vector2 deltaPosition { get; set; }
        public float deltaTime { get; set; }
        public int tapCount { get; set; }
        public TouchPhase phase { get; set; }
    }

    public enum TouchPhase { Began = 0, Moved = 1, Stationary = 2, Ended = 3, Canceled = 4 }

    public enum KeyCode
    {
        None = 0, Backspace = 8, Tab = 9, Return = 13, Escape = 27, Space = 32,
        Alpha0 = 48, Alpha1, Alpha2, Alpha3, Alpha4, Alpha5, Alpha6, Alpha7, Alpha8, Alpha9,
        A = 97, B, C, D, E, F, G, H, I, J, K, L, M, N, O, P, Q, R, S, T, U, V, W, X, Y, Z,
        Delete = 127, UpArrow = 273, DownArrow = 274, RightArrow = 275, LeftArrow = 276,
        Mouse0 = 323, Mouse1 = 324, Mouse2 = 325,
    }
}
