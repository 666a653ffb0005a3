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

    }
}
