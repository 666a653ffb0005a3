// Stand-in for UnityEngine.RemoteSettings (Unity Remote Config server): a key's value comes from the environment variable REMOTE_<key>.
using System;

namespace UnityEngine
{
    public static class RemoteSettings
    {
        /// <summary>The environment variable "REMOTE_" + key (e.g. REMOTE_VERSION) when set, else defaultValue.</summary>
        public static string GetString(string key, string defaultValue = "")
        {
            string value = Environment.GetEnvironmentVariable("REMOTE_" + key);
            return value ?? defaultValue;
        }
    }
}
