/*
 * Covers the meta game around matches: shop browsing, previews and purchases, items unlocked by
 * play stats, real-money purchase results, settings, the nickname, saved preferences and tracking
 * events. Tests set item Progress or XP directly to simulate earlier play, drive the menus with Do
 * taps, and play matches through WinMatch and Win, which score from kickoff and then cut the
 * clock. Several tests call Launch twice, and the second launch must load what the first session
 * saved.
 */
using System.Linq;
using System.Text.RegularExpressions;
using Dalmevan.LevelViews;
using UnityEngine;
using Xunit;

namespace Game.Tests
{
    /// <summary>
    /// Shop, unlocks by play, purchases, settings, nickname, saved data, tracking.
    /// </summary>
    public class ShopTests : GameTest
    {
        static InventoryManager Inventory => InventoryManager.Instance;

        /// <summary>
        /// First throws when no item has the key, so a misspelled key fails the test at once.
        /// </summary>
        static UnlockableData Item(string _Key) => Inventory.Items.First(i => i.m_Key == _Key);

        /// <summary>
        /// Counts spawned item buttons in the Screen text, which gives the number of items listed
        /// in the open category.
        /// </summary>
        static int ItemButtons() => Regex.Matches(Screen(), @"ShopItemButton\(Clone\)").Count;

        static Transform ShopPuppet => CelebrationManager.Instance.transform.Find("ShopStage/Puppet5");

        static string MaterialOf(Component _Skins) => _Skins.GetComponentInChildren<Renderer>(true).sharedMaterial.name;

        // That skin shows and no other.
        static bool SkinShown(Component _Skins, int _Skin) => Enumerable.Range(0, 3).All(i => _Skins.transform.Find("Skin" + i).gameObject.activeSelf == (i == _Skin));

        // The carrier takes the ball where it lies and is put past the end line it attacks.
        static void Score(Player _Carrier, float _Z)
        {
            Ball.Instance.Holder = _Carrier;
            // A z of 700 for team A, or -700 for team B, lies past the end line; one stepped frame
            // scores.
            _Carrier.transform.position = new Vector3(0, 0, _Z);
            EngineLoop.Step();
        }

        // Plays a match to a win, each touchdown carried from the centre spot (50 yards) into the end zone.
        static void WinMatch(int _Touchdowns = 1)
        {
            Do("tap MainMenuView.OnPlayButton");
            Win(_Touchdowns);
        }

        static void Win(int _Touchdowns)
        {
            for (int i = 0; i < _Touchdowns; i++)
            {
                // Each touchdown waits for KICKOFF first, so the next score is only made after the
                // restart.
                Assert.True(WaitUntil(() => Phase == GamePhase.KICKOFF, 5));
                Score(User, 700);
            }
            Assert.True(WaitUntil(() => Phase == GamePhase.KICKOFF, 5));
            // After the last restart the clock is cut to one second, so the match ends as a win by
            // time.
            Game.SetTime(1);
            Assert.True(WaitUntil(() => Phase == GamePhase.SUCCESS, 5));
        }

        [Fact]
        public void ShopListsPreviewsBuysAndEquipsForTheNextMatch()
        {
            Launch();
            // Unlocked by play earlier: rank 2 (skin03) and two jukes (celebration02).
            Item("skin03").Progress = 2;
            Item("celebration02").Progress = 2;

            Do("tap MainMenuView.OnShopButton");
            Assert.Equal(GamePhase.SHOP, Phase);
            // The default category lists seven items; selecting one only previews its material on
            // the shop puppet and does not equip it.
            Assert.Equal(7, ItemButtons());
            Do("tap ShopItemButton 2");
            Assert.Equal("Team_Navy", MaterialOf(ShopPuppet));
            Assert.Equal(0, Inventory.GetEquippedID(ShopView.EShopCategory.COLOR));

            Do("tap ShopCategoryButton CELEBRATION");
            Assert.Equal(4, ItemButtons());
            Do("tap ShopItemButton 2");
            Assert.Equal("dance_02_HipHop", ShopPuppet.GetComponent<Animator>().CurrentState);
            Do("tap ShopItemButton 1");

            Do("tap ShopCategoryButton SKIN");
            Assert.Equal(3, ItemButtons());
            // The novelty flag of an item unlocked by play clears once it is selected.
            Assert.True(Item("skin03").Novelty);
            Do("tap ShopItemButton 2");
            Assert.False(Item("skin03").Novelty);
            Assert.True(SkinShown(ShopPuppet, 2));

            Do("tap ShopCategoryButton TERRAIN");
            Assert.Equal(0, ItemButtons());
            Assert.Contains("ComingSoonLabel", Screen());

            Do("tap ShopCategoryButton BALL");
            Assert.Equal(3, ItemButtons());
            // With no currency, Unlock opens the purchase view instead of unlocking.
            Do("tap ShopItemButton 1", "tap ShopView.OnUnlockButton");
            Assert.Contains("[IAPView]", Screen());
            Assert.False(Item("ball02").Unlocked);
            Do("tap IAPView.OnClose");
            Game.AddCurrency(350);
            // 350 currency buys the ball and color item 1 and ends at exactly 0; from
            // SavedDataSurvivesARestart, where color item 1 leaves 50 of 250, the color costs 200
            // and the ball 150.
            Do("tap ShopView.OnUnlockButton", "tap ShopCategoryButton COLOR", "tap ShopItemButton 1", "tap ShopView.OnUnlockButton");
            Assert.Equal(0, UserInfo.Instance.Currency);
            Do("tap ShopView.OnBackButton");

            // The relaunch applies the equipped ball skin, color, skin and celebration in the next
            // match and celebration.
            Launch();
            Assert.True(Ball.Instance.transform.Find("BallSkin1").gameObject.activeSelf);
            Assert.False(Ball.Instance.transform.Find("BallSkin0").gameObject.activeSelf);
            WinMatch();
            Assert.All(Players.Where(p => p.Team == Team.A), p => Assert.True(MaterialOf(p.SkinController) == "Team_Red" && SkinShown(p.SkinController, 2)));
            Transform userPuppet = CelebrationManager.Instance.transform.Find("CelebrationStage/Puppet0");
            Assert.Equal("dance_01_Chicken", userPuppet.GetComponent<Animator>().CurrentState);
        }

        [Fact]
        public void TeamAWearsWhatIsEquippedInTheMatchThatFollows()
        {
            Launch();
            Item("color04").Progress = 1;
            Item("skin02").Progress = 50;

            Do("tap MainMenuView.OnShopButton", "tap ShopItemButton 3", "tap ShopCategoryButton SKIN", "tap ShopItemButton 1",
                "tap ShopView.OnBackButton", "tap MainMenuView.OnPlayButton");
            // All six team A players wear the equipped material and skin, and no team B player
            // wears that material.
            Assert.Equal(6, Players.Count(p => p.Team == Team.A && MaterialOf(p.SkinController) == "Team_Green" && SkinShown(p.SkinController, 1)));
            Assert.All(Players.Where(p => p.Team == Team.B), p => Assert.NotEqual("Team_Green", MaterialOf(p.SkinController)));
        }

        [Fact]
        public void PlayingUnlocksItemsWithThePopupAndTheTooltipShowsProgress()
        {
            Launch();
            // No popup trigger is set before play, so the Unlock trigger below comes from the
            // match.
            Assert.Empty(UnlockPopupView.Instance.m_UnlockItemPopup.Triggers);

            WinMatch();
            Assert.True(Item("color04").Unlocked);
            Assert.True(Item("skin02").Unlocked);
            Assert.Contains("Unlock", UnlockPopupView.Instance.m_UnlockItemPopup.Triggers);
            // The one-game item reaches 1 out of 2 after a single touchdown.
            Assert.Equal(1f, Item("ball03").Progress);
            Assert.True(Item("color07").Progress > 0f);

            Do("tap SuccessView.OnContinueButton", "wait 0.1", "tap MainMenuView.OnShopButton", "tap ShopItemButton 4");
            Assert.Contains("ProgressBarText: \"1/2\"", Screen());
        }

        [Fact]
        public void PurchasesAnswerUnpaidUnlessMadeToSucceed()
        {
            Launch();
            // Before the currency button opens the purchase view, Do throws for this target.
            Assert.Throws<System.MissingMemberException>(() => Do("tap IAPManager.Purchase com.example.ballmayhem.diamond1"));
            Do("tap CurrencyView.OnIAPButton", "tap IAPManager.Purchase com.example.ballmayhem.diamond1");
            Assert.Contains("\"PURCHASE FAILED\"", Screen());
            Assert.Equal(0, UserInfo.Instance.Currency);

            Do("tap RewardView.OnContinueButton");
            // Forcing success grants 450 and shows the reward; a restore afterwards logs the call
            // and leaves the currency at 450.
            DalmevanSauce.SimulatePurchaseSuccess("com.example.ballmayhem.diamond1");
            Assert.Contains("\"YOU RECEIVED\"", Screen());
            Assert.Contains("CurrencyText: \"450\"", Screen());

            DalmevanSauce.SimulatePurchaseSuccess("com.example.ballmayhem.noads");
            Assert.Contains("\"NO-ADS PURCHASED!\"", Screen());
            Assert.True(DalmevanSauce.IsPremium());

            Do("tap SettingsView.OnSettingsButton", "tap SettingsView.OnRestoreButton");
            Assert.Contains("[Sauce] RestorePurchases", m_Logs);
            Assert.Equal(450, UserInfo.Instance.Currency);
        }

        [Fact]
        public void SettingsOpenCloseAndToggleVibration()
        {
            Launch();
            SettingsView settings = SettingsView.Instance;
            Do("tap SettingsView.OnSettingsButton");
            // The settings button toggles all its sub-buttons on and off.
            Assert.All(settings.m_Buttons, b => Assert.True(b.activeSelf));
            Do("tap SettingsView.OnSettingsButton");
            Assert.All(settings.m_Buttons, b => Assert.False(b.activeSelf));

            Do("tap SettingsView.OnSettingsButton", "tap SettingsView.OnVibrationButton");
            Assert.Same(settings.m_NoVibrationSprite, settings.m_VibrationImage.sprite);
            Do("tap SettingsView.OnVibrationButton");
            Assert.True(UserInfo.Instance.IsVibration);

            Do("tap SettingsView.OnGdprButton", "tap SettingsView.OnNoAdsButton");
            Assert.Contains("[Sauce] ShowGDPRSettings", m_Logs);
            Assert.Contains("[Sauce] Purchase com.example.ballmayhem.noads", m_Logs);
            Assert.Contains("\"PURCHASE FAILED\"", Screen());
        }

        [Fact]
        public void NicknameShowsOnTheBannerAndAnEmptyOneIsYou()
        {
            Launch();
            // Typing a nickname and then typing an empty one stores the default name "You".
            Do("type NicknameInputField Ann", "type NicknameInputField");
            Assert.Equal("You", UserInfo.Instance.Name);

            Do("type NicknameInputField Ann", "tap MainMenuView.OnPlayButton");
            Assert.Equal("Ann", ProgressionView.Instance.m_NameTeamA.text);
        }

        [Fact]
        public void SavedDataSurvivesARestart()
        {
            Launch();
            Game.AddCurrency(250);
            RankingManager.Instance.XP = 5;
            Do("tap MainMenuView.OnShopButton", "tap ShopItemButton 1", "tap ShopView.OnUnlockButton", "tap ShopView.OnBackButton");
            Do("type NicknameInputField Ann", "tap SettingsView.OnSettingsButton", "tap SettingsView.OnVibrationButton");

            Launch();
            string screen = Screen();
            // 250 added minus the 200 for color item 1 leaves 50; XP 5 shows as 5 of 10.
            Assert.Contains("CurrencyText: \"50\"", screen);
            Assert.Contains("XpText: \"5/10\"", screen);
            Assert.Contains("input \"Ann\"", screen);
            Assert.False(UserInfo.Instance.IsVibration);
            Assert.Equal(1, Inventory.GetEquippedID(ShopView.EShopCategory.COLOR));
            Assert.True(Item("color02").Unlocked);
            Assert.Equal(1f, Item("color06").Progress);
            // The keys earlier versions saved under.
            Assert.Equal(50, PlayerPrefs.GetInt("currency"));
            Assert.Equal(5, PlayerPrefs.GetInt("xp"));
            Assert.Equal("Ann", PlayerPrefs.GetString("userName"));
            // The default of 1 means a stored 0 proves the vibration setting was saved off.
            Assert.Equal(0, PlayerPrefs.GetInt("vibration", 1));
            Assert.Equal(1, PlayerPrefs.GetInt("COLOR_equipped"));
            Assert.Equal(1, PlayerPrefs.GetInt("color02_u"));
            Assert.Equal(1f, PlayerPrefs.GetFloat("color06_p"));
            // The play day is saved as today's date in yyyy-MM-dd form.
            Assert.Equal(System.DateTime.Now.ToString("yyyy-MM-dd"), PlayerPrefs.GetString("lastPlayDay"));
        }

        [Fact]
        public void ResultsAndEquippingAreTracked()
        {
            Launch();
            WinMatch();
            // Single requires exactly one MatchWon event; its match index is captured so the loss
            // of the next match can be checked at index plus one.
            Match won = m_Logs.Select(l => Regex.Match(l, @"^\[Sauce\] TrackCustomEvent MatchWon \{MatchIndex=(\d+), HumanScore=1, IAScore=0, ScoreDiff=1\}$")).Single(m => m.Success);

            Do("tap SuccessView.OnContinueButton", "wait 0.1", "tap MainMenuView.OnPlayButton");
            Game.SetTime(1);
            // A team B score at -700 with one second left loses the match, which leads to extra
            // time and then the defeat.
            Score(Players.First(p => p.Team == Team.B), -700);
            Assert.True(WaitUntil(() => Phase == GamePhase.EXTRATIME, 8));
            Do("tap TimeStopView.ContinueToDefeat");
            int next = int.Parse(won.Groups[1].Value) + 1;
            Assert.Contains("[Sauce] TrackCustomEvent MatchLost {MatchIndex=" + next + ", HumanScore=0, IAScore=1, ScoreDiff=1}", m_Logs);

            // The win unlocked color04.
            Do("tap FailureView.OnContinueButton", "wait 0.1", "tap MainMenuView.OnShopButton", "tap ShopItemButton 3");
            Assert.Contains("[Sauce] TrackCustomEvent EquipItem {Key=color04}", m_Logs);
        }

        [Fact]
        public void EachPlayStatAdvancesItsLockedItems()
        {
            Launch();
            // Setting the saved play day far in the past makes the next launch count as a new day,
            // which unlocks color06.
            PlayerPrefs.SetString("lastPlayDay", "2000-01-01");
            Launch();
            Assert.True(Item("color06").Unlocked);

            Do("tap MainMenuView.OnPlayButton");
            Player carrier = Players.First(p => p.Team == Team.B);
            Ball.Instance.Holder = carrier;
            // The user is 15 units behind the B carrier and runs into it, a tackle that completes
            // color03 and unlocks celebration03.
            carrier.transform.position = User.transform.position + new Vector3(0, 0, 15);
            EngineLoop.Step();
            Assert.Same(User, Ball.Instance.Holder);
            Assert.Equal(1f, Item("color03").Progress);
            Assert.True(Item("celebration03").Unlocked);

            Player opponent = Players.First(p => p.Team == Team.B && p != carrier);
            // An opponent next to the user, then dropped 200 units behind, counts as a dodge,
            // which completes celebration02.
            opponent.transform.position = User.transform.position + new Vector3(30, 0, 0);
            EngineLoop.Step();
            opponent.transform.position = User.transform.position + new Vector3(0, 0, -200);
            EngineLoop.Step();
            Assert.Equal(1f, Item("celebration02").Progress);

            // Reaching 10 XP, the second rank, unlocks skin03 at once, without a match.
            RankingManager.Instance.XP = 10;
            Assert.True(Item("skin03").Unlocked);

            // A golden-goal touchdown unlocks celebration04.
            Game.ForceGoldenGoal();
            Score(User, 700);
            Assert.True(Item("celebration04").Unlocked);
        }

        [Fact]
        public void OneGameProgressRestartsEachGameLifetimeProgressStays()
        {
            Launch();
            WinMatch();
            Assert.Equal(1f, Item("ball03").Progress);
            Assert.Equal(1f, Item("color05").Progress);

            Do("tap SuccessView.OnContinueButton", "wait 0.1", "tap MainMenuView.OnPlayButton");
            // ball03 counts touchdowns in one game and drops to 0 at the next Play, while color05
            // keeps its lifetime progress; two touchdowns in one game unlock ball03.
            Assert.Equal(0f, Item("ball03").Progress);
            Assert.Equal(1f, Item("color05").Progress);
            Win(2);
            Assert.True(Item("ball03").Unlocked);

            // An unlocked ONE_GAME item stays unlocked.
            Do("tap SuccessView.OnContinueButton", "wait 0.1", "tap MainMenuView.OnPlayButton");
            Assert.True(Item("ball03").Unlocked);
        }
    }
}
