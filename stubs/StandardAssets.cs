// Stand-in for Unity Standard Assets: the cross-platform input axes (the host sets them), the
// on-screen joystick and the first-person controller, which the scripts only hold.
using System.Collections.Generic;
using UnityEngine;

namespace UnityStandardAssets.CrossPlatformInput
{
    public static class CrossPlatformInputManager
    {
        internal static Dictionary<string, float> axes = new Dictionary<string, float>();
        public static float GetAxis(string name) { return axes.TryGetValue(name, out float v) ? v : 0f; }
        public static void SetAxis(string name, float value) { axes[name] = value; }
    }

    public class Joystick : MonoBehaviour { }
}

namespace UnityStandardAssets.Characters.FirstPerson
{
    public class FirstPersonController : MonoBehaviour { }
}
