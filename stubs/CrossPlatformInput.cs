// Replacement for CrossPlatformInputManager from Unity's standard assets (outside code): the on-screen
// controls are not here, so its axes are Input's axes.
using UnityEngine;

namespace UnityStandardAssets.CrossPlatformInput
{
    public static class CrossPlatformInputManager
    {
        public static float GetAxis(string name) { return Input.GetAxis(name); }
        public static float GetAxisRaw(string name) { return Input.GetAxisRaw(name); }
    }
}
