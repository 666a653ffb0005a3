/*
 * Tests game systems through GameTest's helpers: Launch starts the game, optionally under a forced
 * cohort; Do runs scripted taps, keys, pointer events and waits and returns the last screen dump;
 * Phase, Players and User read the running match. The static helpers AssertTeamB, Score and Field
 * are shared by several tests. XP and debug options outlive a launch, so one test seeds XP before
 * relaunching and another restores options in a finally block.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using Dalmevan.LevelViews;
using Host;
using RandomizeSuite;
using UnityEngine;
using Xunit;
using PositionType = InputController.PositionType;

namespace Game.Tests
{
    public class SystemTests : GameTest
    {
        [Fact]
        public void AdaptedDifficultyPicksTeamBAtEachKickoff()
        {
            // The cohort selects the adapted-difficulty variant that draws team B from the easy
            // team list.
            Launch("With_AB4_AdaptedDifficulty_Easy");
            Do("tap MainMenuView.OnPlayButton", "wait 0.1");
            AssertTeamB("IA/Teams/Easy/Team1"); // a Rookie meets the first easy team

            // Each Score returns at the next kickoff, so after two goals for A team B has already
            // been rebuilt, one step up the list.
            Score(Team.A);
            Score(Team.A); // 2-0: the AI is too weak
            AssertTeamB("IA/Teams/Easy/Team2");
        }

        [Fact]
        public void DifficultyStepsFollowTheScoreGapAndTheLastScorer()
        {
            Launch("With_AB4_AdaptedDifficulty_Easy");
            Do("tap MainMenuView.OnPlayButton");
            // DefineIAProgress is read directly after each kickoff, so the decision is checked
            // without comparing team assets.
            TeamGenerator generator = PlayerManager.Instance.GetComponent<TeamGenerator>();
            // Each row is one goal and the expected step, with the running score in its comment.
            // The rows imply a target lead of one goal for A, weighed with the last scorer: at 4-1
            // the gap of 3 is above it and A scored, so Harder; at 4-3 the gap is on target but B
            // scored, so Easier.
            var steps = new (Team Scorer, IAProgress Expected)[]
            {
                (Team.B, IAProgress.Easier), // 0-1
                (Team.A, IAProgress.Same),   // 1-1: behind the target, but A scored last
                (Team.A, IAProgress.Same),   // 2-1: on target
                (Team.A, IAProgress.Harder), // 3-1
                (Team.A, IAProgress.Harder), // 4-1
                (Team.B, IAProgress.Same),   // 4-2: ahead, but B scored last
                (Team.B, IAProgress.Easier), // 4-3: on target, but B scored last
            };
            // Goals accumulate within one match, so each row builds on the score left by the rows
            // before it and their order matters.
            foreach (var step in steps)
            {
                Score(step.Scorer);
                Assert.Equal(step.Expected, generator.DefineIAProgress(1));
            }
        }

        [Fact]
        public void FirstOpponentFollowsTheRankWithinTheList()
        {
            // XP 60 is rank 3 of champion 4: position 2 of 3; XP 10 (rank 1) and XP 200 (champion level 2) fall off the ends.
            foreach ((int xp, string team) in new[] { (60, "Team2"), (10, "Team1"), (200, "Team3") })
            {
                // A plain launch first, so that XP can be written before the cohort launch reads
                // the rank from it.
                Launch();
                RankingManager.Instance.XP = xp;
                // The XP set above carries into this launch, which picks the first opponent from
                // the hard list.
                Launch("With_AB5_AdaptedDifficulty_Medium");
                Do("tap MainMenuView.OnPlayButton", "wait 0.1");
                AssertTeamB("IA/Teams/Hard/" + team);
            }
        }

        // Team B's labels, AI traits and movement values are those of the team's players, in order.
        static void AssertTeamB(string _Team)
        {
            // The expected players come from the team asset in Resources, matched by index against
            // the live team list, so both must be in the same order and the asset needs at least
            // as many players.
            PlayerData[] expected = Resources.Load<TeamData>(_Team).Players;
            List<Player> players = PlayerManager.Instance.GetPlayersFrom(Team.B);
            for (int i = 0; i < players.Count; i++)
            {
                Assert.Equal(expected[i].m_PlayerName, players[i].m_Label.GetComponentInChildren<TMPro.TMP_Text>(true).text);
                // Assert.Same requires the controller to hold the asset's own traits object, not
                // an equal one.
                Assert.Same(expected[i].m_BehaviourCaracs, Field(players[i].GetComponent<IAController>(), "m_Caracs"));
                // The ball holder's max speed is left out of the comparison.
                if (Ball.Instance.Holder != players[i])
                    Assert.Equal(expected[i].m_MoveCaracs.m_MaxSpeed, players[i].m_MoveSystem.m_PhysicBody.MaxSpeed);
            }
        }

        // A player of the team carries the ball into the other end zone; returns at the next kickoff.
        static void Score(Team _Team)
        {
            // Index 1 is the team's second player, so the team needs at least two players.
            Player scorer = PlayerManager.Instance.GetPlayersFrom(_Team)[1];
            // A is placed at z 625 and B at z -625, on opposite sides at x 0, then given the ball
            // there.
            scorer.transform.position = new Vector3(0, 0, _Team == Team.A ? 625 : -625);
            Ball.Instance.Holder = scorer;
            // Each wait fails the test if its phase is not reached within its limit; waiting
            // through to KICKOFF hands the caller a reset field.
            Assert.True(WaitUntil(() => Phase == GamePhase.TOUCHDOWN, 1));
            Assert.True(WaitUntil(() => Phase == GamePhase.KICKOFF, 5));
        }
        // Debug options
        [Fact]
        public void DebugOptionsChangeTheScene()
        {
            Launch();
            // The debug options persist past this test, so the finally block sets them back even
            // when an assert fails.
            try
            {
                // The asserts that follow trace these values: Pitch 0 shows the pitch's first
                // child and hides its second, Camera 2 puts the camera at offset (0, 250, -350)
                // from the user, and CharacterSize 5 gives a scale of 1.5.
                Do("tap SROptions.DisplayNames true", "tap SROptions.Pitch 0", "tap SROptions.Camera 2", "tap SROptions.CharacterSize 5",
                    "tap SROptions.GoaldenGoal false");
                Assert.All(Players, p => Assert.True(p.m_Label.gameObject.activeSelf));
                Assert.True(PitchManager.Instance.transform.GetChild(0).gameObject.activeSelf);
                Assert.False(PitchManager.Instance.transform.GetChild(1).gameObject.activeSelf);
                Assert.True(Vector3.Distance(new Vector3(0, 250, -350), MainCamera.Instance.transform.position - User.transform.position) < 0.01f);
                Assert.All(Players, p => Assert.Equal(1.5f, p.transform.localScale.x, 3));
                Assert.False(Game.OverTimeActive);

                // The old manager is kept so Restart can be shown to replace it; Unity's ==
                // reports a destroyed object as null.
                Managers.GameManager oldGame = Game;
                Do("tap MainMenuView.OnPlayButton", "tap SROptions.Restart");
                Assert.True(oldGame == null);
                Assert.Equal(GamePhase.MAIN_MENU, Phase);
                Assert.Equal(0, Game.ScoreTeamA + Game.ScoreTeamB);
            }
            finally
            {
                Do("tap SROptions.DisplayNames false", "tap SROptions.Pitch 1", "tap SROptions.Camera 0", "tap SROptions.GoaldenGoal true");
            }
        }

        [Fact]
        public void RemoteCohortComesFromTheRemoteVersionOrTheForcedOne()
        {
            Launch("With_AB13_WinStreak5");
            Assert.Equal("With_AB13_WinStreak5", DalmevanSauce.GetPlayerCohort());

            // Without a forced cohort the cohort is WithoutPass, until remote settings are
            // applied.
            Launch();
            Assert.Equal("WithoutPass", DalmevanSauce.GetPlayerCohort());

            // Setting index 1 and a cohort on the remote settings, then rerunning InitGame, makes
            // that cohort current.
            RemoteManager.instance.remoteSettings.index = 1;
            RemoteManager.instance.remoteSettings.cohort = "With_AB12_BestOfThree60s";
            RemoteManager.instance.InitGame();
            Assert.Equal("With_AB12_BestOfThree60s", DalmevanSauce.GetPlayerCohort());
        }

        [Fact]
        public void RightArrowWalksThroughTheScreens()
        {
            Launch();
            // Each pair is the screen that a right-arrow press must open and the one it must
            // close, in walking order.
            foreach ((string shown, string hidden) in new[] { ("ProgressionView", "MainMenuView"), ("SuccessView", "ProgressionView"),
                ("FailureView", "SuccessView"), ("SuccessStarsView", "FailureView") })
            {
                string screen = Do("key RightArrow", "screen");
                Assert.Contains("[" + shown + "]", screen);
                Assert.DoesNotContain("[" + hidden + "]", screen);
            }
            // The wait lets every star reach the Show state before the last press closes the stars
            // view.
            Do("wait 1");
            Assert.All(SuccessStarsView.Instance.m_Stars, star => Assert.Equal("Show", star.CurrentState));
            Assert.DoesNotContain("[SuccessStarsView]", Do("key RightArrow", "screen"));
        }

        // Input components
        class TapRecorder : MonoBehaviour, ITapController
        {
            /// <summary>
            /// Records, in order, each tap that a TapController on the same object passes to OnTap.
            /// </summary>
            public List<Vector3> m_Taps = new List<Vector3>();
            public void OnTap(Vector3 _Position) => m_Taps.Add(_Position);
        }

        class DirectionRecorder : MonoBehaviour, ITouchDirectionController
        {
            /// <summary>
            /// Records, in order, each direction that a TouchDirectionController on the same object
            /// passes to OnMove.
            /// </summary>
            public List<Vector2> m_Directions = new List<Vector2>();
            public void OnMove(Vector2 _Direction) => m_Directions.Add(_Direction);
        }

        [Fact]
        public void InputComponentsHandOnTapsAndDragDirections()
        {
            Launch();
            var taps = new Dictionary<PositionType, TapRecorder>();
            // Each PositionType gets its own object and recorder, so the conversion of each mode
            // is checked separately.
            foreach (PositionType type in Enum.GetValues(typeof(PositionType)))
            {
                GameObject tapper = new GameObject("Tap" + type);
                taps[type] = tapper.AddComponent<TapRecorder>();
                // m_PosType is set through SceneBuilder.Set.
                SceneBuilder.Set(tapper.AddComponent<TapController>(), "m_PosType", type);
            }
            DirectionRecorder drag = new GameObject("Drag").AddComponent<DirectionRecorder>();
            drag.gameObject.AddComponent<TouchDirectionController>();

            // By the percent assert, 540, 960 is the centre of a 1080 by 1920 screen: 540/1080 and
            // 960/1920 both give 0.5.
            Do("down 540 960");
            Assert.Equal(new Vector3(540, 960, 0), taps[PositionType.SCREEN].m_Taps.Single());
            Assert.Equal(new Vector3(0.5f, 0.5f, 0), taps[PositionType.SCREEN_PERCENT].m_Taps.Single());
            Transform camera = Camera.main.transform; // the screen's centre at the depth of 10
            // A world tap is the screen point projected 10 units ahead of the camera.
            Assert.True(Vector3.Distance(camera.position + camera.forward * 10f, taps[PositionType.WORLD].m_Taps.Single()) < 0.01f);

            // The drag controller may already have reported directions, so the count is taken
            // before the moves.
            int frames = drag.m_Directions.Count;
            // Directions are measured from the press point and normalized, one per move: 540, 1260
            // is +300 in y, giving (0, 1), and 240, 960 is -300 in x, giving (-1, 0), not the
            // diagonal step from the previous move.
            Do("move 540 1260", "move 240 960");
            Assert.Equal(frames + 2, drag.m_Directions.Count);
            Assert.Equal(new Vector2(0, 1), drag.m_Directions[frames]);
            Assert.Equal(new Vector2(-1, 0), drag.m_Directions[frames + 1]);
        }
        // The start presses only a shown button, with a finger lifted where the pointer is; the debug panel keeps its ranges
        [Fact]
        public void TheStartPressesOnlyShownButtons()
        {
            Launch();
            // A method that is not a shown button is refused with MissingMemberException.
            Assert.Throws<MissingMemberException>(() => Do("tap GameManager.AddCurrency 1000"));
            Do("tap MainMenuView.OnShopButton", "tap ShopItemButton 4");
            // After the item tap OnEquip is not a shown button, so it is refused, and both
            // currency and the equipped colour stay at 0.
            Assert.Throws<MissingMemberException>(() => Do("tap ShopView.OnEquip"));
            Assert.Equal(0, UserInfo.Instance.Currency);
            Assert.Equal(0, InventoryManager.Instance.GetEquippedID(ShopView.EShopCategory.COLOR));

            // The panel keeps Pitch within its range, so asking for 2 leaves it at 1.
            Do("tap SROptions.Pitch 2");
            Assert.Equal(1, SROptions.Current.Pitch);

            // The drag ends with the finger lifted where the pointer is; after restart and play
            // the user must still be within one unit of its spawn point.
            Do("down 540 800", "move 540 1100", "up 540 1100", "tap SROptions.Restart", "tap MainMenuView.OnPlayButton", "wait 0.5");
            Assert.True((User.transform.position - User.m_SpawnPosition.position).magnitude < 1f);
        }

        [Fact]
        public void NameExampleLogsTenNamesOfItsPool()
        {
            Launch();
            List<string> pool = Resources.Load<StringPool>("Names").m_Strings;
            // Counts the distinct log lines that are entries of the Names pool; exactly ten must
            // appear.
            Assert.Equal(10, m_Logs.Where(pool.Contains).Distinct().Count());
        }

        // Traits and dictionaries
        [Fact]
        public void TraitsScaleByDifficultyWithinTheGeneratorRanges()
        {
            Launch();
            // Value maps 0 to 1 over the range 2 to 6: true gives 2 + 0.25 × 4 = 3, and false runs
            // the range backwards, 6 - 0.25 × 4 = 5.
            Assert.Equal(3f, new Carac(2, 6, 4, 1, true).Value(0.25f));
            Assert.Equal(5f, new Carac(2, 6, 4, 1, false).Value(0.25f));

            // Field reaches the generator's private trait manager and its two trait arrays.
            object caracs = Field(UnityEngine.Object.FindObjectOfType<PlayerGenerator>(), "m_CaracManager");
            Carac[] defence = (Carac[])Field(caracs, "m_DefCaracs");
            Carac[] attack = (Carac[])Field(caracs, "m_AtkCaracs");
            Assert.Equal(5, defence.Length);
            Assert.Equal(7, attack.Length);
            MovementCaracData minMove = Resources.Load<MovementCaracData>("IA/Generator/MinMove");
            MovementCaracData maxMove = Resources.Load<MovementCaracData>("IA/Generator/MaxMove");
            // The first defence trait spans the generator's speed range, from MinMove at 0 to
            // MaxMove at 1.
            Assert.Equal(minMove.m_MaxSpeed, defence[0].Value(0));
            Assert.Equal(maxMove.m_MaxSpeed, defence[0].Value(1));
            // Reaction times: the shortest is the strongest.
            Assert.Equal(Resources.Load<BehaviourCaracsData>("IA/Generator/MinBehaviour").m_DodgeNearestToSelf.m_ReactionTime, attack[3].Value(1));
            // attack[3] and attack[6] are reversed traits, so strength 1 gives the shortest
            // reaction time and strength 0 the longest.
            Assert.Equal(Resources.Load<BehaviourCaracsData>("IA/Generator/MaxBehaviour").m_StraightToBall.m_ReactionTime, attack[6].Value(0));
        }

        [Fact]
        public void SerializableDictionaryKeepsItsEntriesAndRefusesMismatchedLists()
        {
            Launch();
            SaveDictionnary saved = new SaveDictionnary { { "nickname", "Ann" }, { "coins", "12" } };
            // OnBeforeSerialize copies the entries into parallel lists; Clear empties the
            // dictionary itself, so OnAfterDeserialize must rebuild it from those lists alone.
            saved.OnBeforeSerialize();
            saved.Clear();
            saved.OnAfterDeserialize();
            Assert.Equal(new Dictionary<string, string> { { "nickname", "Ann" }, { "coins", "12" } }, saved);

            ((List<string>)Field(saved, "m_Values")).RemoveAt(0);
            // With one more key than values the rebuild throws, and Assert.Throws requires exactly
            // System.Exception, not a subclass.
            Assert.Throws<Exception>(() => saved.OnAfterDeserialize());
        }
        // A private field of the game's object, by name.
        static object Field(object _Target, string _Name)
        {
            // Walks from the runtime type up through its base types, because DeclaredOnly finds a
            // private field only on the class that declares it; a name found nowhere ends in a
            // NullReferenceException once BaseType passes object.
            for (Type type = _Target.GetType(); ; type = type.BaseType)
            {
                FieldInfo field = type.GetField(_Name, BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.Public | BindingFlags.DeclaredOnly);
                if (field != null)
                    return field.GetValue(_Target);
            }
        }
    }
}
