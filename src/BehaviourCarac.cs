using System;

/// <summary>
/// One AI behaviour's trait: the time before the AI decides again while using it (lower is stronger).
/// </summary>
[Serializable]
public class BehaviourCarac
{
    public float m_ReactionTime = 0.5f;
}
