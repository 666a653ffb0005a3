/*
 * Success screen that is shown when the game phase becomes SUCCESS and hidden on every other
 * phase. Show writes both team scores from GameManager, tints each score background with that
 * team's dark color and starts the countdown animation on the bonus button. The bonus button
 * requests a rewarded ad for the SUCCESS phase and hides itself until ShowBonusButton turns it
 * back on. The continue button calls ShowFS on AdsManager.
 */
using UnityEngine;
using UnityEngine.UI;
using TMPro;

using Dalmevan.Sauce;

namespace Dalmevan.LevelViews {
	public class SuccessView : View<SuccessView> {
		public GameObject m_ContinueButton;
		public GameObject m_BonusButton;
		RVButton m_RVButton;

		[Header("TEAM A")]
		public TextMeshProUGUI	m_ScoreTeamA;
		public Image			m_ScoreBackgroundTeamA;
		[Header("TEAM B")]
		public TextMeshProUGUI	m_ScoreTeamB;
		public Image			m_ScoreBackgroundTeamB;

		/// <summary>
		/// Filled in Awake with the first StatsDisplayer on this object or its children. It stays
		/// null if there is none.
		/// </summary>
		[HideInInspector] public StatsDisplayer	m_StatsDisplayer;

		//Maangers
		Managers.GameManager m_GameManager;
		PlayerManager m_PlayerManager;
		AdsManager m_AdsManager;

		/*******************************************
		*              PRIVATE METHODS            *
		*******************************************/

		protected override void Awake()
		{
			base.Awake();

			m_GameManager = SingletonMB<Managers.GameManager>.Instance;
			m_PlayerManager = SingletonMB<PlayerManager>.Instance;
			m_AdsManager = SingletonMB<AdsManager>.Instance;

			m_StatsDisplayer = GetComponentInChildren<StatsDisplayer>();
			// m_BonusButton must carry an RVButton, because the countdown calls in Show and
			// OnShowRV go through it.
			m_RVButton = m_BonusButton.GetComponent<RVButton>();
		}

		/*******************************************
		 *                  CALLBACKS              *
		 *******************************************/

		public void OnContinueButton() {
			m_AdsManager.ShowFS();
		}

		public void OnShowRV()
		{
			m_BonusButton.SetActive(false);

			// Asking for RV
			m_AdsManager.ShowRV(GamePhase.SUCCESS);

			//Stop animation on RV button
			m_RVButton.StopCountdownAnimation();
		}

		public void ShowBonusButton()
		{
			m_BonusButton.SetActive(true);
		}

		protected override void OnGamePhaseChanged(GamePhase _Gamephase) {
			if (_Gamephase == GamePhase.SUCCESS) {
				Show(_Gamephase);
			} else {
				Hide();
			}
		}
		public void Show(GamePhase _Phase) {
			base.Show();

			m_ScoreTeamA.text = m_GameManager.ScoreTeamA.ToString();
			m_ScoreTeamB.text = m_GameManager.ScoreTeamB.ToString();
			m_ContinueButton.SetActive(true);

			//Start animation on RV button
			m_RVButton.StartCountDownAnimation();

			SetTeamColorTo(Team.A, m_PlayerManager.m_TeamAMaterial.m_TeamDarkColor);
			SetTeamColorTo(Team.B, m_PlayerManager.m_TeamBMaterial.m_TeamDarkColor);
		}
		public override void Hide() {
			base.Hide();

			m_ContinueButton.SetActive(false);
		}

		/// <summary>
		/// Only Team.A and Team.B have backgrounds; any other value changes nothing.
		/// </summary>
		public void SetTeamColorTo(Team _Team, Color _Color) {
			switch (_Team) {
				case Team.A:
					m_ScoreBackgroundTeamA.color = _Color;
					break;
				case Team.B:
					m_ScoreBackgroundTeamB.color = _Color;
					break;
			}
		}
	}
}
