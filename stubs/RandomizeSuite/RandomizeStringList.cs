// Stand-in for RandomizeSuite.RandomizeStringList (a name-picker plugin): random picks from a StringPool.
using System.Collections.Generic;
using UnityEngine;

namespace RandomizeSuite
{
    public class RandomizeStringList
    {
        private static RandomizeStringList s_Instance;

        public static RandomizeStringList instance
        {
            get
            {
                if (s_Instance == null)
                    s_Instance = new RandomizeStringList();
                return s_Instance;
            }
        }

        /// <summary>
        /// count strings picked at random from the pool. Without repeats (allowRepeats false) each entry is
        /// picked at most once, so a smaller pool gives fewer strings.
        /// </summary>
        public List<string> GetRandomStrings(StringPool pool, int count, bool allowRepeats)
        {
            List<string> result = new List<string>();
            if (allowRepeats)
            {
                for (int i = 0; i < count; i++)
                    result.Add(GetRandomString(pool));
                return result;
            }
            List<string> left = new List<string>(pool.m_Strings);
            while (result.Count < count && left.Count > 0)
            {
                int index = Random.Range(0, left.Count);
                result.Add(left[index]);
                left.RemoveAt(index);
            }
            return result;
        }

        public string GetRandomString(StringPool pool)
        {
            return pool.m_Strings[Random.Range(0, pool.m_Strings.Count)];
        }
    }
}
