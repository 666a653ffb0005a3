// Stand-in for UnityEngine.ScriptableObject (Unity engine): a data asset; never destroyed by LoadScene.
using System;

namespace UnityEngine
{
    public class ScriptableObject : Object
    {
        public static T CreateInstance<T>() where T : ScriptableObject
        {
            return (T)CreateInstance(typeof(T));
        }

        public static ScriptableObject CreateInstance(Type type)
        {
            var asset = (ScriptableObject)Activator.CreateInstance(type, true);
            EngineLoop.s_Assets.Add(asset);
            return asset;
        }
    }
}
