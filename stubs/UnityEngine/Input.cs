// Stand-in for UnityEngine.Input (Unity engine): the mouse (left button) and keys, set by the host or tests through the Simulate* calls.
using System.Collections.Generic;

namespace UnityEngine
{
    public static class Input
    {
        #region State
        private static Vector3 s_MousePosition;
        private static bool s_MouseDown;
        private static bool s_MouseUp;
        private static readonly HashSet<KeyCode> s_KeysDown = new HashSet<KeyCode>();
        #endregion

        #region Unity API
        public static Vector3 mousePosition => s_MousePosition;

        /// <summary>Only the left button (0) exists here.</summary>
        public static bool GetMouseButtonDown(int button) => button == 0 && s_MouseDown;
        public static bool GetMouseButtonUp(int button) => button == 0 && s_MouseUp;

        public static bool GetKeyDown(KeyCode key) => s_KeysDown.Contains(key);
        #endregion

        #region Host and test API (not Unity)
        /// <summary>Presses the left button at a screen point; GetMouseButtonDown(0) is true during the next frame.</summary>
        public static void SimulateMouseDown(Vector3 screenPos)
        {
            s_MousePosition = screenPos;
            s_MouseDown = true;
        }

        /// <summary>Moves the pointer to a screen point.</summary>
        public static void SimulateMouseMove(Vector3 screenPos)
        {
            s_MousePosition = screenPos;
        }

        /// <summary>Releases the left button at a screen point; GetMouseButtonUp(0) is true during the next frame.</summary>
        public static void SimulateMouseUp(Vector3 screenPos)
        {
            s_MousePosition = screenPos;
            s_MouseUp = true;
        }

        /// <summary>Taps a key; GetKeyDown(key) is true during the next frame.</summary>
        public static void SimulateKeyDown(KeyCode key)
        {
            s_KeysDown.Add(key);
        }

        /// <summary>Called by the player loop at the end of every frame: clears the one-frame Down/Up flags.</summary>
        public static void EndFrame()
        {
            s_MouseDown = false;
            s_MouseUp = false;
            s_KeysDown.Clear();
        }

        /// <summary>Called by EngineLoop.Reset: pointer at (0, 0, 0), button released, no keys.</summary>
        public static void Reset()
        {
            EndFrame();
            s_MousePosition = Vector3.zero;
        }
        #endregion
    }

    /// <summary>Key codes with Unity's values (only a few keys).</summary>
    public enum KeyCode
    {
        None = 0,
        Backspace = 8,
        Tab = 9,
        Return = 13,
        Escape = 27,
        Space = 32,
        UpArrow = 273,
        DownArrow = 274,
        RightArrow = 275,
        LeftArrow = 276,
    }
}
