/*
 * Main menu screen, shown only in the MAIN_MENU phase. Each time it is shown it fills the rank
 * name, banner colour, rank icon, XP text and progress bar from RankingManager.Rank(), and shows
 * the shop novelty badge when the inventory reports one. Its buttons change the game phase to GAME
 * or SHOP.
 */
using UnityEngine;
using UnityEngine.UI;
using Dalmevan.LevelViews;
using Managers;

namespace Dalmevan.LevelViews
{
    public class MainMenuView : View<MainMenuView>
    {
        #region Fields
        public Image m_RankImg;
        public Image m_RankBanner;
        public Slider m_ProgressBar;
        public Text m_XpText;
        public GameObject m_ShopNovelty;

        public Text m_RankNameText;

        private InventoryManager m_Inventory;
        private RankingManager m_RankingManager;
        #endregion

        #region Monobehaviour methods
        protected override void Awake()
        {
            base.Awake();

            m_Inventory = InventoryManager.Instance;
            m_RankingManager = RankingManager.Instance;
        }
        #endregion

        #region Accessors
        public void OnPlayButton()
        {
            // The game is started before the phase changes to GAME.
            GameManager.Instance.OnGameStart();
            FSMManager.Instance.ChangePhase(GamePhase.GAME);
        }

        public void OnShopButton()
        {
            FSMManager.Instance.ChangePhase(GamePhase.SHOP);
        }

        protected override void OnGamePhaseChanged(GamePhase _Gamephase)
        {
            if (_Gamephase == GamePhase.MAIN_MENU)
            {
                Show();
            }
            else
            {
                Hide();
            }
        }

        public override void Show()
        {
            base.Show();


            RankingInfo info = m_RankingManager.Rank();

            string rankName = info.RankName;
            // A non-zero champion level is appended, e.g. name "Gold" with level 2 shows "Gold 2";
            // level 0 shows just the name.
            if (info.ChampionLevel != 0)
            {
                rankName += " " + info.ChampionLevel;
            }

            m_RankNameText.text = rankName;

            m_RankBanner.color = info.RankColor;
            m_RankImg.sprite = info.SpriteRank;
            // Shows current and target XP, e.g. 120 and 200 give "120/200".
            m_XpText.text = info.Xp + "/" + info.XpToReach;
            m_ProgressBar.value = info.Progress;
            // The shop badge appears only while InventoryManager reports a novelty.
            m_ShopNovelty.SetActive(m_Inventory.ContainsNovelty);
        }
        #endregion
    }
}
