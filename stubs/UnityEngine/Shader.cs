// Stand-in for UnityEngine.Shader (Unity engine): keeps the global shader floats in a dictionary.
using System.Collections.Generic;

namespace UnityEngine
{
    public class Shader : Object
    {
        private static readonly Dictionary<string, float> s_GlobalFloats = new Dictionary<string, float>();

        public static void SetGlobalFloat(string name, float value)
        {
            s_GlobalFloats[name] = value;
        }

        /// <summary>0 for a name never set.</summary>
        public static float GetGlobalFloat(string name)
        {
            float value;
            return s_GlobalFloats.TryGetValue(name, out value) ? value : 0f;
        }
    }
}
