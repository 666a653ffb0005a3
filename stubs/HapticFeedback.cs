// Stand-in for HapticFeedback (a device's vibration plugin): prints the force asked for.
using UnityEngine;

public static class HapticFeedback
{
    public enum HapticForce
    {
        Heavy,
    }

    public static void DoHaptic(HapticForce force)
    {
        Debug.Log("[Haptic] " + force);
    }
}
