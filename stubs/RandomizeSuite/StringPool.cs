// Stand-in for RandomizeSuite.StringPool (a name-picker plugin): a pool of strings.
using System.Collections.Generic;
using UnityEngine;

namespace RandomizeSuite
{
    /// <summary>A pool of strings, loaded from Resources JSON (field m_Strings).</summary>
    public class StringPool : ScriptableObject
    {
        public List<string> m_Strings = new List<string>();
    }
}
