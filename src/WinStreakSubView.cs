/*
 * Draws the win-streak dots, but only for a TouchdownStreakMode, and only for indices below
 * ModeValue. Dots before the current step show Success, and the current dot shows Draw, or Defeat
 * if the last game was lost. The one match-count label at the step before the current one is
 * turned on. For example, with ModeValue 3 and step 2 after a win, dots 1 and 2 show Success, dot
 * 3 shows Draw and is marked last, and m_MatchCount[1] is turned on.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections.Generic;

public class WinStreakSubView : SubView {
	public List<MatchSerieDot> m_MatchSeries;
	public List<GameObject> m_MatchCount;

	GameModeManager	m_GameModeManager;

	protected override void Awake() {
		base.Awake();
		m_GameModeManager = SingletonMB<GameModeManager>.Instance;
	}

	public override void Show() {
		TouchdownStreakMode mode = m_GameModeManager.GameMode as TouchdownStreakMode;
		int stepIndex = m_GameModeManager.GameMode.GetCurrentStep();

		for (int i = 0; i < m_MatchSeries.Count; ++i) {
			if ((mode != null) && (m_GameModeManager.ModeValue > i)) {
				var result = MatchResult.Draw;
				if (i < stepIndex) {
					result = MatchResult.Success;
				}
				if ((i == stepIndex) && mode.LastGameWasLost) {
					m_MatchSeries[i].Show(i + 1, MatchResult.Defeat, i == m_GameModeManager.ModeValue - 1, true);
				} else {
					m_MatchSeries[i].Show(i + 1, result, i == m_GameModeManager.ModeValue - 1, (i == stepIndex - 1) && !mode.LastGameWasLost);
				}
			} else {
				m_MatchSeries[i].Hide();
			}
		}

		for (int i = 0; i < m_MatchCount.Count; ++i) {
			m_MatchCount[i].SetActive(i == stepIndex - 1);
		}

		base.Show();
	}
}
