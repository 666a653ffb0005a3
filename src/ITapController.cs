using UnityEngine;

/// <summary>
/// Receives each tap from TapController, in the coordinates its m_PosType asks for.
/// </summary>
public interface ITapController
{
    void OnTap(Vector3 _Position);
}
