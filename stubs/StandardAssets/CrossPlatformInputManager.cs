// Stand-in for Unity's Standard Assets cross-platform input (UnityStandardAssets.CrossPlatformInput):
// a virtual button reads as the engine's Input button of the same name.
using UnityEngine;

namespace UnityStandardAssets.CrossPlatformInput
{
    public static class CrossPlatformInputManager
    {
        public static bool GetButtonDown(string name) { return Input.GetButtonDown(name); }
    }
}
