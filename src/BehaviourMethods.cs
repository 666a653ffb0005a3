using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Searches among PlayerManager's players for the AI and the shockwave.
/// </summary>
public static class BehaviourMethods
{
    /// <summary>
    /// Players in play whose squared distance to the target is at most _SqrDistance, except _Exclude.
    /// </summary>
    public static List<Player> GetPlayersWithinDistanceFromTarget(Transform _Target, float _SqrDistance, Transform _Exclude)
    {
        List<Player> _Players = SingletonMB<PlayerManager>.Instance.GetPlayers();
        List<Player> _Found = new List<Player>();
        for (int i = 0; i < _Players.Count; i++)
        {
            if (_Players[i].transform == _Exclude || _Players[i].State == MoveState.Ragdoll)
                continue;
            if ((_Players[i].transform.position - _Target.position).sqrMagnitude <= _SqrDistance)
                _Found.Add(_Players[i]);
        }
        return _Found;
    }

    /// <summary>
    /// The players that are not in _Team.
    /// </summary>
    public static List<Player> RemovePlayersFromTeam(Team _Team, List<Player> _Players)
    {
        return _Players.FindAll(x => x.Team != _Team);
    }
}
