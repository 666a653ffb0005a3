/*
 * Launches the game without a forced cohort and checks, from the screen dump and live objects,
 * that it opens on the main menu with a fresh rank and XP, the currency and settings views, two
 * teams of six with named labels, and a filled progression header.
 */
using System.Linq;
using Xunit;

namespace Game.Tests
{
    public class StartTests : GameTest
    {
        [Fact]
        public void StartShowsTheMainMenuAndBothTeams()
        {
            Launch();

            string screen = Screen();
            Assert.Equal(GamePhase.MAIN_MENU, Phase);
            Assert.Contains("RankNameText: \"Rookie\"", screen);
            Assert.Contains("XpText: \"0/10\"", screen);
            // The shop novelty marker must show exactly when the inventory reports one, so this
            // assert holds whether or not there is one.
            Assert.Equal(InventoryManager.Instance.ContainsNovelty, screen.Contains("ShopNovelty"));
            Assert.Contains("[CurrencyView]", screen);
            Assert.Contains("[SettingsView]", screen);
            Assert.Equal(6, Players.Count(p => p.Team == Team.A));
            Assert.Equal(6, Players.Count(p => p.Team == Team.B));
            // Passing true also finds the text under an inactive label, so a label hidden by a
            // display option still counts.
            Assert.All(Players, p => Assert.False(string.IsNullOrEmpty(p.m_Label.GetComponentInChildren<TMPro.TMP_Text>(true).text)));
            Assert.Equal("You", Dalmevan.LevelViews.ProgressionView.Instance.m_NameTeamA.text);
            Assert.NotEmpty(Dalmevan.LevelViews.ProgressionView.Instance.m_NameTeamB.text);
            Assert.NotNull(Dalmevan.LevelViews.ProgressionView.Instance.m_RankTeamB.sprite);
        }
    }
}
