// Stand-in for DalmevanLog (the publisher's SDK logger): logs "[tag] message" through Debug.Log / Debug.LogWarning.
using UnityEngine;

public static class DalmevanLog
{
    public static void Log(string tag, string message)
    {
        Debug.Log("[" + tag + "] " + message);
    }

    public static void LogW(string tag, string message)
    {
        Debug.LogWarning("[" + tag + "] " + message);
    }
}
