/*
 * Handles ad display: a banner at Start, an interstitial that loads build scene 1 once it
 * finishes, and a rewarded video whose outcome is routed by game phase.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using Dalmevan.LevelViews;
public class AdsManager : SingletonMB<AdsManager>
{
    private FSMManager m_FsmManager;
    private RankingManager m_RankingManager;
    private Managers.GameManager m_GameManager;

    #region Awake/Start

    private void Awake()
	{
		m_FsmManager = SingletonMB<FSMManager>.Instance;
        m_RankingManager = SingletonMB<RankingManager>.Instance;
        m_GameManager = SingletonMB<Managers.GameManager>.Instance;
    }

    private void Start()
	{
		DalmevanSauce.ShowBanner();
	}
	
	#endregion

	#region Publics methods

	public void ShowFS()
	{
		DalmevanSauce.ShowInterstitial(()=>
		{
			SceneManager.LoadScene(1);
		});
	}

	public void ShowRV(GamePhase _Phase)
    {
		DalmevanSauce.ShowRewardedVideo((_Watched) =>
		{
			// When the video is watched, SUCCESS refreshes XP and FAILURE grants extra time, and
			// other phases do nothing. When it is not watched, ShowBonusButton is called on
			// SuccessView whatever the phase.
			if(_Watched)
			{
				switch (_Phase) {
					case GamePhase.SUCCESS:
						SingletonMB<RankingManager>.Instance.RefreshXP(_Phase);
						break;
					case GamePhase.FAILURE:
						SingletonMB<Managers.GameManager>.Instance.LoadExtraTime();
						break;
				}
			}
			else
			{
				SingletonMB<SuccessView>.Instance.ShowBonusButton();
			}
		});
    }
	#endregion

}
