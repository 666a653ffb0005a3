/*
 * After a win or a loss, shows the XP earned and animates the rank progress bar toward the new
 * value. EarnXp either adds XP straight to RankingManager or starts a coroutine that snapshots the
 * rank, waits, adds the XP, then fills the bar. On a rank change the coroutine fills the bar to 1,
 * plays the rank-up animation, shake and effect, and refills from 0. The new rank sprite is
 * applied only when OnRankVisualTransition is called, using m_Final saved by the coroutine.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.UI;
using TMPro;
using Dalmevan;
using Dalmevan.LevelViews;

namespace Dalmevan.LevelViews
{
    public class RankingView : View<RankingView>
    {
        #region Field
        [Header("Cristaux")]
        [SerializeField]
        private GameObject m_CristauxPop_Up = default;
        [SerializeField]
        private TextMeshProUGUI m_CxEarned = default;

        [Header("XP")]
        [SerializeField]
        private TextMeshProUGUI m_XPEarned = default;
        [SerializeField]
        private Slider m_ProgressBarCurrent = default;
        [SerializeField]
        private Slider m_ProgressBarFinal = default;

        [Header("RNK")]
        [SerializeField]
        private GameObject m_PopUpRanking = default;
        [SerializeField]
        private Animator m_RankAnimator = default;
        [SerializeField]
        private Text m_RankName = default;
        [SerializeField]
        private Image m_Rank = default;
        [SerializeField]
        private Image m_RankBanner = default;

        /// <summary>
        /// Rank after the XP is added; set inside XpProgression and read by OnRankVisualTransition.
        /// </summary>
        private RankingInfo m_Final;

        /// <summary>
        /// Bar gain per frame: filling from 0.3 to 0.8 takes about 0.5 / 0.005 = 100 frames.
        /// </summary>
        private const float c_FillProgressBarSpeed = 0.005f;

        private MainCamera m_Camera;

        private RankingManager m_RankingManager;
        #endregion

        #region Monobehaviour methods
        protected override void Awake()
        {
            base.Awake();

            m_Camera = MainCamera.Instance;
            m_RankingManager = RankingManager.Instance;
            m_FsmManager.onGamePhaseChanged += OnGamePhaseChanged;
        }
        #endregion

        #region Accessors
        protected override void OnGamePhaseChanged(GamePhase _Gamephase)
        {
            // The base handler runs first; the ranking popup is then active only for FAILURE and
            // SUCCESS.
            base.OnGamePhaseChanged(_Gamephase);

            bool display = _Gamephase == GamePhase.FAILURE || _Gamephase == GamePhase.SUCCESS;

            m_PopUpRanking.SetActive(display);

            if (display)
            {
                Show();
            }
            else
            {
                Hide();
            }
        }

        public void EarnXp(int _XP, bool _DisplayPopUp = false)
        {
            if(_DisplayPopUp)
            {
                // StartCoroutine needs this GameObject to be active; in this path the XP is added
                // only after the coroutine's first wait.
                StartCoroutine(XpProgression(_XP));
                Debug.LogWarning("EARN XP : " + _XP);
            }
            else
            {
                m_RankingManager.XP += _XP;
            }
        }

        public void OnRankVisualTransition()
        {
            m_Rank.sprite = m_Final.SpriteRank;
        }

        private IEnumerator XpProgression(int _XP)
        {
            m_CristauxPop_Up.SetActive(false);

            // Snapshot taken before the XP is added, so the before and after ranks can be
            // compared.
            RankingInfo current = m_RankingManager.Rank();

            m_ProgressBarCurrent.value = current.Progress;

            m_XPEarned.text = "+" + _XP;
            m_Rank.sprite = current.SpriteRank;

            string currentRankName = current.RankName;
            if (current.ChampionLevel != 0)
            {
                currentRankName += " " + current.ChampionLevel;
            }

            m_RankName.text = currentRankName;
            m_RankBanner.color = current.RankColor;

            m_PopUpRanking.SetActive(true);

            m_RankAnimator.Play("Idle");

            // Realtime waits keep running when Time.timeScale is 0.
            yield return new WaitForSecondsRealtime(0.2f);

            m_RankingManager.XP += _XP;

            RankingInfo final = m_RankingManager.Rank();

            m_Final = final;

            // Same rank: the final bar fills from the old progress up to the new one; if the new
            // progress is not higher, nothing moves.
            if (current.Rank == final.Rank)
            {
                float progress = current.Progress;

                while (progress < final.Progress)
                {
                    progress += c_FillProgressBarSpeed;

                    m_ProgressBarFinal.value = progress;

                    yield return new WaitForEndOfFrame();
                }
            }
            else
            {
                // Rank changed: fill the bar to 1 first, then play the rank-up sequence and refill
                // from 0.
                float progress = current.Progress;

                while (progress < 1)
                {
                    progress += c_FillProgressBarSpeed;

                    m_ProgressBarFinal.value = progress;

                    yield return new WaitForEndOfFrame();
                }

                m_RankAnimator.Play("Progress");
                yield return new WaitForSecondsRealtime(0.5f);

                CameraShake.Instance.Shake(CameraShake.ShakePower.Heavy);

                // Both bars are reset, and the banner colour and name switch to the new rank
                // before the refill starts.
                m_ProgressBarFinal.value = 0;
                m_ProgressBarCurrent.value = 0;
                m_RankBanner.color = final.RankColor;
                m_Camera.m_FxRankUp.Play();

                string finalRankName = final.RankName;
                if (final.ChampionLevel != 0)
                {
                    finalRankName += " " + final.ChampionLevel;
                }

                m_RankName.text = finalRankName;

                yield return new WaitForSecondsRealtime(1.0f);

                progress = 0.0f;

                while (progress < final.Progress)
                {
                    progress += c_FillProgressBarSpeed;

                    m_ProgressBarFinal.value = progress;

                    yield return new WaitForEndOfFrame();
                }
            }
        }
        #endregion
    }
}
