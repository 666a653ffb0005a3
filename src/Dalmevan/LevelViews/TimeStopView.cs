/*
 * Break screen between phases of play. TOUCHDOWN, OVERTIME and ENDTIME show it with the matching
 * title sprite, both scores, the time left and the team colors. EXTRATIME switches it to the
 * rewarded-ad layout with the title hidden, and every other phase hides it. From the ad layout,
 * OnRvContinueButton ends the game through GameManager. ContinueToDefeat moves the state machine
 * to FAILURE and refreshes ranking XP as a failure. Both stop the countdown and turn off the
 * continue button.
 */
using UnityEngine;
using UnityEngine.UI;
using TMPro;

using Dalmevan.Sauce;

namespace Dalmevan.LevelViews {
	public class TimeStopView : View<TimeStopView> {
		[Header("Buttons")]
		public GameObject	m_RvContinueBtn;
		public GameObject	m_RvAnimBtn;
		RVButton			m_RV;

		[Header("TEAM A")]
		public TextMeshProUGUI	m_ScoreTeamA;
		public Image			m_ScoreBackgroundTeamA;
		[Header("TEAM B")]
		public TextMeshProUGUI	m_ScoreTeamB;
		public Image			m_ScoreBackgroundTeamB;
		[Header("TIME")]
		public TextMeshProUGUI	m_ScoreTime;
		
		[Header("TITLE")]
		public Image m_Title;
		[SerializeField] Sprite m_EndTimeIMG;
		[SerializeField] Sprite m_TouchDownIMG;
		[SerializeField] Sprite m_GoldenGoalIMG;

		//Maangers
		Managers.GameManager	m_GameManager;
		PlayerManager			m_PlayerManager;
		/*******************************************
		*              PRIVATE METHODS            *
		*******************************************/

		protected override void Awake()
		{
			base.Awake();

			m_GameManager = SingletonMB<Managers.GameManager>.Instance;
			m_PlayerManager = SingletonMB<PlayerManager>.Instance;

			// The countdown animation sits on the m_RvAnimBtn object, not on the continue button.
			m_RV = m_RvAnimBtn.GetComponent<RVButton>();
		}

		protected override void OnGamePhaseChanged(GamePhase _Gamephase) {
			switch (_Gamephase) {
				case GamePhase.TOUCHDOWN :
					Show(m_TouchDownIMG);
					break;
				case GamePhase.OVERTIME:
					Show(m_GoldenGoalIMG);
					break;
				case GamePhase.ENDTIME:
					Show(m_EndTimeIMG);
					break;
				case GamePhase.EXTRATIME:
					// Shows the view without rewriting the scores or the time, so those texts keep
					// whatever the last Show(Sprite) wrote.
					ShowRVButton();
					break;
				default :
					m_RvContinueBtn.SetActive(false);
					Hide();
					break;
			}
		}

		/*******************************************
		*                  CALLBACKS              *
		*******************************************/

		public void OnRvContinueButton()
		{
			m_GameManager.GameOver();

			//Stop RV Button Animation
			m_RV.StopCountdownAnimation();

			m_RvContinueBtn.SetActive(false);
		}

		public void ContinueToDefeat()
		{
			// m_FsmManager comes from the View base class. The phase change runs first, and XP is
			// refreshed for FAILURE after it.
			m_FsmManager.ChangePhase(GamePhase.FAILURE);

			SingletonMB<RankingManager>.Instance.RefreshXP(GamePhase.FAILURE);

			//Stop RV Button Animation
			m_RV.StopCountdownAnimation();

			m_RvContinueBtn.SetActive(false);
		}

		public void ShowRVButton() {
			m_Title.gameObject.SetActive(false);
			m_RvContinueBtn.SetActive(true);
			m_RvAnimBtn.SetActive(true);


			//Start animation on RV button
			m_RV.StartCountDownAnimation();

			base.Show();
		}

		public void Show(Sprite _Image) {
			// Both ad buttons are switched off, so these phases show only the title, the scores
			// and the time.
			m_RvContinueBtn.SetActive(false);
			m_RvAnimBtn.SetActive(false);
			m_Title.gameObject.SetActive(true);

			base.Show();

			m_Title.sprite = _Image;
			m_ScoreTeamA.text = m_GameManager.ScoreTeamA.ToString();
			m_ScoreTeamB.text = m_GameManager.ScoreTeamB.ToString();
			m_ScoreTime.text = ToMinutes(m_GameManager.TimeLeft);

			SetTeamColorTo(Team.A, m_PlayerManager.m_TeamAMaterial.m_TeamDarkColor);
			SetTeamColorTo(Team.B, m_PlayerManager.m_TeamBMaterial.m_TeamDarkColor);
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
