// Stand-in for the Standard Assets CrossPlatformInput plug-in, plain: axes and buttons that the host sets.
using System.Collections.Generic;

namespace UnityStandardAssets.CrossPlatformInput
{
    public static class CrossPlatformInputManager
    {
        static readonly Dictionary<string, float> axes = new Dictionary<string, float>();
        static readonly HashSet<string> buttons = new HashSet<string>();

        public static float GetAxis(string name)
        {
            return axes.TryGetValue(name, out float v) ? v : 0;
        }

        public static bool GetButton(string name)
        {
            return buttons.Contains(name);
        }

        public static void SetAxis(string name, float value)
        {
            axes[name] = value;
        }

        public static void SetButtonDown(string name)
        {
            buttons.Add(name);
        }

        public static void SetButtonUp(string name)
        {
            buttons.Remove(name);
        }
    }
}
