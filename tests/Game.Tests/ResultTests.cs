/*
 * Checks how matches end and what follows: end of time, overtime and golden goal, the extra-time
 * offer and defeat, the success screen with XP and celebration, multi-period and series modes, win
 * streaks, session lengths and rank progress. Each test uses Kickoff to launch in an optional
 * cohort, record every phase change and press Play, then scores with TouchDown and ends periods
 * with EndPeriod, Await and Do waits. The helpers rely on being called in this order: ScoreThenEnd
 * waits for the next KICKOFF before EndPeriod shortens the clock, and Win adds half a second after
 * SUCCESS so the screen has settled.
 */
using System.Collections.Generic;
using System.Linq;
using Dalmevan.LevelViews;
using UnityEngine;
using UnityEngine.UI;
using Xunit;
using static GamePhase;

namespace Game.Tests
{
    public class ResultTests : GameTest
    {
        /// <summary>
        /// xUnit creates a new test class instance for each test, so this list starts empty in
        /// every test.
        /// </summary>
        readonly List<GamePhase> m_Phases = new List<GamePhase>();

        // Launches in the cohort, records the phases, presses Play.
        void Kickoff(string _Cohort = null)
        {
            Launch(_Cohort);
            FSMManager.Instance.onGamePhaseChanged += m_Phases.Add;
            Do("tap MainMenuView.OnPlayButton");
        }

        /// <summary>
        /// Drops every phase before the first occurrence of _First, so earlier phases do not affect
        /// the comparison; if _First never happened the result is empty.
        /// </summary>
        List<GamePhase> PhasesFrom(GamePhase _First) => m_Phases.SkipWhile(p => p != _First).ToList();

        // A player of the team carries the ball into the other end zone.
        static void TouchDown(Team _Team)
        {
            Player carrier = Players.First(p => p.Team == _Team);
            Ball.Instance.Holder = carrier;
            // Team A attacks +z and team B attacks -z, so z ±620 puts the carrier in the end zone
            // it attacks, and one stepped frame registers the touchdown.
            carrier.transform.position = new Vector3(0, 0, _Team == Team.A ? 620f : -620f);
            EngineLoop.Step();
        }

        static void Await(GamePhase _Phase, float _MaxSeconds)
        {
            Assert.True(WaitUntil(() => Phase == _Phase, _MaxSeconds), _Phase + " expected, is " + Phase);
        }

        static void EndPeriod()
        {
            // Setting one second assumes the phase is KICKOFF; the wait then returns as soon as
            // the phase changes, for example to ENDTIME, OVERTIME or GAME_MODE_BREAK.
            Game.SetTime(1);
            Assert.True(WaitUntil(() => Phase != KICKOFF, 1.5f));
        }

        static void ScoreThenEnd(Team _Team)
        {
            TouchDown(_Team);
            // Waiting for KICKOFF first lets the touchdown pause finish before the clock is cut.
            Await(KICKOFF, 3.5f);
            EndPeriod();
        }

        static void Win()
        {
            ScoreThenEnd(Team.A);
            Await(SUCCESS, 2.5f);
            Do("wait 0.5");
        }

        static Color DotColor(int _Index) => GameModeView.Instance.m_BestOfSeriesSubView.m_MatchSeries[_Index].GetComponentInChildren<Image>(true).color;

        [Fact]
        public void AWinByTimeShowsEndTimeThenTheSuccessScreenXpAndCelebration()
        {
            Kickoff();
            ScoreThenEnd(Team.A);
            Assert.Equal(ENDTIME, Phase);
            Assert.Contains("Title: sprite EndTimeIMG", Screen());
            Do("wait 2.6");

            string screen = Screen();
            Assert.Equal(SUCCESS, Phase);
            Assert.Contains("ScoreTeamA: \"1\"", screen);
            Assert.Contains("ScoreTeamB: \"0\"", screen);
            PlayerManager players = PlayerManager.Instance;
            Assert.Equal((players.m_TeamAMaterial.m_TeamDarkColor, players.m_TeamBMaterial.m_TeamDarkColor),
                (SuccessView.Instance.m_ScoreBackgroundTeamA.color, SuccessView.Instance.m_ScoreBackgroundTeamB.color));
            Assert.Contains("Touchdowns: \"1\"", screen);
            // One touchdown and a win earn 9 to 12 XP, and the screen shows exactly the amount
            // gained.
            Assert.InRange(RankingManager.Instance.XP, 9, 12);
            Assert.Contains("XPEarned: \"+" + RankingManager.Instance.XP + "\"", screen);
            // The user's puppet dances, the four opponents are sad or idle.
            string[] puppets = CelebrationManager.Instance.GetComponentsInChildren<Celebration>(true).Select(c => c.GetComponent<Animator>().CurrentState).ToArray();
            // null is in the excluded set so that an Animator with no current state also fails.
            Assert.DoesNotContain(puppets[0], new[] { "sad", "Idle", null });
            Assert.All(puppets.Skip(1).Take(4), s => Assert.Contains(s, new[] { "sad", "Idle" }));
        }

        [Fact]
        public void ADrawGoesToOvertimeWhereTheNextTouchdownWins()
        {
            Kickoff();
            // Ending the period at 0-0 is the draw; the two waits cover the end-time screen and
            // the move into overtime, where the clock text starts with "+".
            EndPeriod();
            Do("wait 2.1", "wait 1.1");
            Assert.True(Game.IsGoldenGoal());
            Assert.StartsWith("+", ProgressionView.Instance.m_Time.text);

            TouchDown(Team.A);
            Await(SUCCESS, 3.5f);
            Assert.Equal(new[] { OVERTIME, KICKOFF, TOUCHDOWN, SUCCESS }, PhasesFrom(OVERTIME));
        }

        [Fact]
        public void ADrawWithoutGoldenGoalEndsOnTheFailureScreen()
        {
            Kickoff();
            try
            {
                // The debug option turns golden goal off, and the finally block turns it back on
                // so that other tests start from it.
                Do("tap SROptions.GoaldenGoal false");
                EndPeriod();
                Await(FAILURE, 2.5f);
                Assert.Equal(new[] { ENDTIME, FAILURE }, PhasesFrom(ENDTIME));
            }
            finally
            {
                Do("tap SROptions.GoaldenGoal true");
            }
        }

        [Fact]
        public void ALossOffersExtraTimeThenContinuingShowsTheDefeat()
        {
            Kickoff();
            ScoreThenEnd(Team.B);
            Assert.Equal(ENDTIME, Phase);
            // A loss leads from ENDTIME to EXTRATIME after 2.1 s, with the rewarded-continue
            // button shown.
            Do("wait 2.1");
            Assert.Equal(EXTRATIME, Phase);
            Assert.Contains("RvContinueBtn", Screen());

            // The offer's rewarded video: 30 s more (plus 2) from a new kickoff.
            Do("tap FailureView.OnShowRV");
            Assert.Equal(KICKOFF, Phase);
            Assert.InRange(Game.TimeLeft, 30, 32);

            EndPeriod();
            Await(EXTRATIME, 2.5f);
            // The second end of time in extra time leads to the offer again; declining it goes to
            // FAILURE with 0-1 and 1 to 3 XP for the loss.
            Do("tap TimeStopView.ContinueToDefeat", "wait 0.5");
            string screen = Screen();
            Assert.Equal(FAILURE, Phase);
            Assert.Contains("ScoreTeamA: \"0\"", screen);
            Assert.Contains("ScoreTeamB: \"1\"", screen);
            Assert.Contains("Touchdowns: \"0\"", screen);
            Assert.InRange(RankingManager.Instance.XP, 1, 3);
            Assert.Contains("XPEarned: \"+" + RankingManager.Instance.XP + "\"", screen);
        }

        [Fact]
        public void ContinueShowsAnInterstitialAndReloadsToTheMainMenuKeepingProgress()
        {
            Kickoff();
            Game.AddCurrency(40);
            InventoryManager.Instance.Equip(ShopView.EShopCategory.BALL, 2);
            Win();
            int xp = RankingManager.Instance.XP;
            // The reference is kept to show that Continue reloads into a new game manager, while
            // currency, XP and the equipped ball survive.
            Managers.GameManager before = Game;

            Do("tap SuccessView.OnContinueButton");
            Assert.Contains("[Sauce] ShowInterstitial", m_Logs);
            Assert.NotSame(before, Game);
            Assert.Equal(MAIN_MENU, Phase);
            Assert.Equal(40, UserInfo.Instance.Currency);
            Assert.Equal(xp, RankingManager.Instance.XP);
            Assert.Equal(2, InventoryManager.Instance.GetEquippedID(ShopView.EShopCategory.BALL));
        }

        [Fact]
        public void TheBonusVideoAfterAWinAddsXpAndIsOfferedAgainWhenNotWatched()
        {
            Kickoff();
            Win();
            int xp = RankingManager.Instance.XP;

            // The first video is closed early, so no reward is given and the bonus button stays;
            // the second tap watches it and adds another 9 to 12 XP.
            Do("close video", "tap SuccessView.OnShowRV", "wait 0.5");
            Assert.True(SuccessView.Instance.m_BonusButton.activeSelf);
            Assert.Equal(xp, RankingManager.Instance.XP);

            Do("tap SuccessView.OnShowRV");
            Assert.False(SuccessView.Instance.m_BonusButton.activeSelf);
            Do("wait 0.5");
            Assert.InRange(RankingManager.Instance.XP - xp, 9, 12);
        }

        [Fact]
        public void TwoHalvesBreakAtHalfTimeKeepingTheScore()
        {
            Kickoff("With_AB10_TwoQuarters60s");
            Assert.Equal("1ST HALF", ProgressionView.Instance.m_GameModeText.text);
            ScoreThenEnd(Team.A);
            // With two halves, the end of the first half is a break with the score kept; skipping
            // starts the second half with 88 to 90 seconds left.
            Assert.Equal(GAME_MODE_BREAK, Phase);
            Assert.Contains("[GameModeView]", Screen());
            Assert.True(GameModeView.Instance.m_TimeBreakSubView.m_HalfTime.activeSelf);

            Do("tap GameModeView.OnSkip");
            Assert.Equal("2ND HALF", ProgressionView.Instance.m_GameModeText.text);
            Assert.Equal(1, Game.ScoreTeamA);
            Assert.InRange(Game.TimeLeft, 88, 90);
            EndPeriod();
            Await(SUCCESS, 2.5f);
        }

        [Fact]
        public void FourQuartersBreakThreeTimesThenEnd()
        {
            Kickoff("With_AB11_FourQuarters40s");
            string[] names = { "1ST QUARTER", "2ND QUARTER", "3RD QUARTER", "4TH QUARTER" };
            for (int i = 0; i < 3; i++)
            {
                Assert.Equal(names[i], ProgressionView.Instance.m_GameModeText.text);
                EndPeriod();
                Assert.Equal(GAME_MODE_BREAK, Phase);
                // The break after quarter i shows the marker of the next quarter, i + 1; after the
                // fourth quarter a 0-0 score goes to OVERTIME, not a break.
                Assert.True(GameModeView.Instance.m_TimeBreakSubView.m_Quarter[i + 1].activeSelf);
                Do("tap GameModeView.OnSkip");
            }
            Assert.Equal(names[3], ProgressionView.Instance.m_GameModeText.text);
            EndPeriod();
            Assert.Equal(OVERTIME, Phase);
        }

        // A tied match counts for nobody and is replayed; each match restarts 0-0; two wins take the series.
        [Fact]
        public void BestOfThreeReplaysATieAndEndsAfterTwoWins()
        {
            Kickoff("With_AB12_BestOfThree60s");
            // At 0-0 the first match is a tie: a break follows and the next match is still
            // labelled 1ST MATCH.
            EndPeriod();
            Assert.Equal(GAME_MODE_BREAK, Phase);
            Do("tap GameModeView.OnSkip");
            Assert.Equal("1ST MATCH", ProgressionView.Instance.m_GameModeText.text);

            ScoreThenEnd(Team.B);
            Do("tap GameModeView.OnSkip");
            ScoreThenEnd(Team.A);
            Assert.Equal(GAME_MODE_BREAK, Phase);
            // After a loss and a win the series dots read red, green, white, the third still
            // unplayed; the third match then starts at 0-0 with 88 to 90 seconds.
            Assert.Equal((Color.red, Color.green, Color.white), (DotColor(0), DotColor(1), DotColor(2)));

            Do("tap GameModeView.OnSkip");
            Assert.Equal("3RD MATCH", ProgressionView.Instance.m_GameModeText.text);
            Assert.Equal((0, 0), (Game.ScoreTeamA, Game.ScoreTeamB));
            Assert.InRange(Game.TimeLeft, 88, 90);
            ScoreThenEnd(Team.A);
            Assert.Equal(ENDTIME, Phase);
            Await(SUCCESS, 2.5f);
        }

        // A lost series records no further match: its extra time, taken twice, ends on the failure screen.
        [Fact]
        public void ALostBestOfThreeTakenIntoExtraTimeTwiceEndsOnTheFailureScreen()
        {
            Kickoff("With_AB12_BestOfThree60s");
            ScoreThenEnd(Team.B);
            Do("tap GameModeView.OnSkip");
            ScoreThenEnd(Team.B);
            // Each pass takes the rewarded extra time and lets it run out again at 0-1, so the
            // offer returns until ContinueToDefeat is tapped.
            for (int i = 0; i < 2; i++)
            {
                Await(EXTRATIME, 2.5f);
                Do("tap FailureView.OnShowRV");
                EndPeriod();
            }
            Await(EXTRATIME, 2.5f);
            Do("tap TimeStopView.ContinueToDefeat");
            Assert.Equal(FAILURE, Phase);
        }

        // Golden goal matches; an opponent touchdown takes a step away (never below zero) and never ends the run.
        [Fact]
        public void WinStreakOfFiveLosesAStepOnEachOpponentTouchdown()
        {
            Kickoff("With_AB13_WinStreak5");
            // Tracing the step count: B keeps it at 0, A 1, A 2, B 1, A 2, A 3, A 4. After seven
            // matches the fifth is next, and marker index 3 (the fourth win) is shown; one more A
            // touchdown wins.
            Team[] touchdowns = { Team.B, Team.A, Team.A, Team.B, Team.A, Team.A, Team.A };
            foreach (Team team in touchdowns)
            {
                Assert.True(Game.IsGoldenGoal());
                Assert.Equal(0, Game.ScoreTeamA + Game.ScoreTeamB);
                TouchDown(team);
                Assert.Equal(GAME_MODE_BREAK, Phase);
                Do("tap GameModeView.OnSkip");
            }
            Assert.Equal("5TH MATCH", ProgressionView.Instance.m_GameModeText.text);
            Assert.True(GameModeView.Instance.m_WinStreakSubView.m_MatchCount[3].activeSelf);
            TouchDown(Team.A);
            Await(SUCCESS, 3.5f);
        }

        [Fact]
        public void SessionCohortsSetTheMatchLengthAndClockPace()
        {
            // Each cohort pairs a game-clock length with a real-time length; for example 120 over
            // 90 s runs 120/90 game seconds per real second.
            foreach ((string cohort, int game, float real) in new[] { ("With_AB7_GameSession90s", 120, 90f), ("With_AB8_GameSession60s", 90, 60f) })
            {
                Kickoff(cohort);
                Assert.Equal(game, Game.GameDuration);
                Do("wait 6");
                // One tick at kickoff, then one every real/game seconds.
                Assert.InRange(game - Game.TimeLeft, 6 * game / real, 1 + 6 * game / real);
            }
        }

        [Fact]
        public void AWinPastTheRankCostPlaysTheRankUpAndTheMenuShowsTheNewRank()
        {
            Kickoff();
            // Starting at 5 XP, a win of 9 to 12 gives 14 to 17, past the first cost of 10, so the
            // rank-up plays and the menu shows Amateur with xp minus 10 out of 20.
            RankingManager.Instance.XP = 5;
            Win();
            Do("wait 4");
            int xp = RankingManager.Instance.XP;
            Assert.InRange(xp, 14, 17);
            Assert.Equal("Progress", RankingView.Instance.GetComponentsInChildren<Animator>(true).First(a => a.name == "RankAnimator").CurrentState);
            Assert.Contains("RankName: \"Amateur\"", Screen());
            Assert.True(MainCamera.Instance.m_FxRankUp.isPlaying);

            Do("tap SuccessView.OnContinueButton");
            string screen = Screen();
            Assert.Contains("RankNameText: \"Amateur\"", screen);
            Assert.Contains("XpText: \"" + (xp - 10) + "/20\"", screen);
        }

        // A touchdown against the user in golden goal is a defeat: the extra-time offer, whose time is not golden goal.
        [Fact]
        public void AnOpponentTouchdownInOvertimeOffersExtraTime()
        {
            Kickoff();
            EndPeriod();
            Do("wait 2.1");
            TouchDown(Team.B);
            Await(EXTRATIME, 6f);
            Assert.Equal(new[] { OVERTIME, KICKOFF, TOUCHDOWN, ENDTIME, EXTRATIME }, PhasesFrom(OVERTIME));
            Do("tap FailureView.OnShowRV");
            Assert.False(Game.IsGoldenGoal());
        }

        // Costs 10, 20, 30, 40, 50 (Ranks.json); past the last rank, champion levels of 50 each.
        [Fact]
        public void RankFollowsTheXpCostTableWithChampionLevelsPastTheLastRank()
        {
            Launch();
            RankingManager ranking = RankingManager.Instance;
            List<int> rankUps = new List<int>();
            ranking.OnRankUp += rankUps.Add;
            // Cumulative costs 10, 30, 60, 100 place XP 99 at 39 of 40 in Star and XP 100 at the
            // start of Champion; 275 is 175 past 100, three levels of 50 with 25 left.
            foreach (var c in new[] { (9, "Rookie", 9, 10, 0), (10, "Amateur", 0, 20, 0), (99, "Star", 39, 40, 0), (100, "Champion", 0, 50, 0), (275, "Champion", 25, 50, 3) })
            {
                ranking.XP = c.Item1;
                RankingInfo info = ranking.Rank();
                Assert.Equal(c, (c.Item1, info.RankName, info.Xp, info.XpToReach, info.ChampionLevel));
            }
            // Each XP change raises one event carrying the new rank number, even when it skips a
            // rank: 9 to 10 gives 2, 10 to 99 gives 4, 99 to 100 gives 5, and 100 to 275 gives 5
            // plus three champion levels, 8.
            Assert.Equal(new[] { 2, 4, 5, 8 }, rankUps);

            MainMenuView.Instance.Show();
            Assert.Contains("RankNameText: \"Champion 3\"", Screen());
            Assert.Contains("XpText: \"25/50\"", Screen());
        }
    }
}
