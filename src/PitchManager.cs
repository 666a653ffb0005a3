using UnityEngine;

/// <summary>
/// Switches between the pitches (one active at a time) and paints the active one's end zones with
/// the teams' colours at each kickoff.
/// </summary>
public class PitchManager : SingletonMB<PitchManager>
{
	#region Fields
	[SerializeField] private Pitch[] m_Pitches;

	private int m_PitchIndex;
	private FSMManager m_FsmManager;
	private PlayerManager m_PlayerManager;
	#endregion

	void Awake()
	{
		m_FsmManager = SingletonMB<FSMManager>.Instance;
		m_PlayerManager = SingletonMB<PlayerManager>.Instance;
		m_FsmManager.onGamePhaseChanged += OnGamePhaseChanged;
	}

	void Start()
	{
		// The debug option's starting value (1) picks the pitch.
		SwitchPitch(SROptions.Current.Pitch);
	}

	private void OnGamePhaseChanged(GamePhase _Gamephase)
	{
		if (_Gamephase != GamePhase.KICKOFF)
			return;

		// The team colours are read from PlayerManager, which refreshes them at game start.
		m_Pitches[m_PitchIndex].SetColor(Team.A, m_PlayerManager.m_TeamAMaterial.m_TeamMat.color);
		m_Pitches[m_PitchIndex].SetColor(Team.B, m_PlayerManager.m_TeamBMaterial.m_TeamMat.color);
	}

	public void SwitchPitch(int _Index)
	{
		m_PitchIndex = _Index;
		for (int i = 0; i < m_Pitches.Length; i++)
		{
			m_Pitches[i].gameObject.SetActive(i == _Index);
		}
	}
}
