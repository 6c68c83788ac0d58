// Stand-in for the Control Freak 2 touch-input plugin: the axes read what the host set, 0 unless set.
using UnityEngine;

namespace ControlFreak2
{
    public static class CF2Input
    {
        public static float GetAxis(string name) => EngineHost.axes.TryGetValue(name, out float value) ? value : 0f;
    }
}
