/*
 * Reports a finished match by logging and sending one custom analytics event with the index, both
 * scores and their difference. It also sends an event when an item is equipped. Team A's score is
 * reported as the human score.
 */
using System.Collections.Generic;
using UnityEngine;
using Managers;

public class TrackingManager : SingletonMB<TrackingManager>
{
    // Private 
    private static int s_MatchIndex = 0;

    private GameManager m_GameManager;

    void Awake()
    {
        m_GameManager = SingletonMB<GameManager>.Instance;
    }

    public void TrackMatchResult(string _EventName)
    {
        int scoreHumanTeam = m_GameManager.ScoreTeamA;
        int scoreIATeam = m_GameManager.ScoreTeamB;
        // This is the absolute score difference: scores of 3 and 5 give 2 whichever team leads.
        int scoreDiff = Mathf.Max(scoreHumanTeam, scoreIATeam) - Mathf.Min(scoreHumanTeam, scoreIATeam);
        System.Text.StringBuilder stringBuilder = new System.Text.StringBuilder();
        stringBuilder.Append("TrackMatchResult -> ");
        stringBuilder.Append("[MatchIndex : ").Append(s_MatchIndex).Append(", ");
        stringBuilder.Append("HumanScore : ").Append(scoreHumanTeam).Append(", ");
        stringBuilder.Append("IAScore : ").Append(scoreIATeam).Append(", ");
        stringBuilder.Append("ScoreDiff : ").Append(scoreDiff).Append("]");
        Debug.Log(stringBuilder.ToString());
        var parameters = new Dictionary<string, System.Object>();
        parameters.Add("MatchIndex", s_MatchIndex);
        parameters.Add("HumanScore", scoreHumanTeam);
        parameters.Add("IAScore", scoreIATeam);
        parameters.Add("ScoreDiff", scoreDiff);
        DalmevanSauce.TrackCustomEvent(_EventName, parameters);
        s_MatchIndex++;
    }

    public void TrackEquipItem(UnlockableData _Data)
    {
        Debug.Log("TrackEquipItem -> [Key : " + _Data.m_Key + "]");
        var parameters = new Dictionary<string, System.Object>();
        parameters.Add("Key", _Data.m_Key);
        DalmevanSauce.TrackCustomEvent("EquipItem", parameters);
    }
}
