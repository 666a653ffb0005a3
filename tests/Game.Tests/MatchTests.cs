/*
 * Plays matches through the real game loop and checks what happens on the pitch: kickoff,
 * steering, scoring, tackles, bumps, shock waves, effects, the result screen and the rules for
 * taking the ball. Each test calls Launch, drives play with Do commands (taps, finger
 * down/move/up, waits) or by placing players and the ball directly, and then steps frames with
 * EngineLoop.Step before asserting on phases, states, stats or the Screen text. The static helpers
 * read Ball.Instance and the scene each time they run, so they only hold after Launch.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Xunit;
using Object = UnityEngine.Object;

namespace Game.Tests
{
    public class MatchTests : GameTest
    {
        const string c_Play = "tap MainMenuView.OnPlayButton";

        static Ball TheBall => Ball.Instance;

        /// <summary>
        /// Picks the _Index-th player of a team in the order Players lists them; ElementAt throws
        /// if the team has fewer players.
        /// </summary>
        static Player TeamPlayer(Team _Team, int _Index) => Players.Where(p => p.Team == _Team).ElementAt(_Index);

        /// <summary>
        /// Sets y to 0, so every placement is on the ground plane and only x and z matter.
        /// </summary>
        static void Place(Player _Player, float _X, float _Z) => _Player.transform.position = new Vector3(_X, 0, _Z);

        /// <summary>
        /// Counts scene objects whose name matches exactly, such as spawned effect clones;
        /// FindObjectsOfType without arguments skips inactive objects.
        /// </summary>
        static int Count(string _Name) => Object.FindObjectsOfType<GameObject>().Count(g => g.name == _Name);

        /// <summary>
        /// Runs frames until the condition holds; returns how many ran.
        /// </summary>
        static int StepUntil(Func<bool> _Condition, int _MaxFrames)
        {
            // Checks the condition before each frame, so a condition already true returns 0 and
            // the maximum caps the loop; the Assert after the loop fails the test when the limit
            // is reached first.
            int frames = 0;
            while (!_Condition() && frames < _MaxFrames)
            {
                EngineLoop.Step();
                frames++;
            }
            Assert.True(_Condition());
            return frames;
        }

        #region Play
        [Fact]
        public void PlayStartsKickoffWhereTheClockRunsTheFingerSteersAndTheAiMoves()
        {
            Launch();
            // Subscribing before Play lets the list catch every phase change that Play causes, in
            // order.
            List<GamePhase> phases = new List<GamePhase>();
            FSMManager.Instance.onGamePhaseChanged += phases.Add;
            Vector3 userStart = User.transform.position;
            Dictionary<Player, Vector3> aiStart = Players.Where(p => p.PlayerType != PlayerType.Human).ToDictionary(p => p, p => p.transform.position);

            // The finger goes down and its second coordinate rises by 300 with no sideways change,
            // so the asserts below expect the user to move toward +z with almost no x movement.
            Do(c_Play, "down 540 800", "move 540 1100", "wait 1");

            Assert.Equal(new[] { GamePhase.GAME, GamePhase.KICKOFF }, phases);
            Assert.Contains("Time: \"1:58\"", Screen());
            Vector3 moved = User.transform.position - userStart;
            Assert.True(moved.z > 100f && Mathf.Abs(moved.x) < 10f, "user moved " + moved);
            Assert.All(aiStart, p => Assert.True((p.Key.transform.position - p.Value).magnitude > 20f, p.Key.name + " did not move"));
        }

        [Fact]
        public void CarryingTheBallIntoTheEndZoneScoresStopsInSlowMotionThenKicksOffAgain()
        {
            Launch();
            Do(c_Play);
            // Placing the user at z 560 and handing it the ball means the same drag carries it
            // past the end line within the two-second wait.
            Place(User, 0, 560);
            TheBall.Holder = User;
            Do("down 540 800", "move 540 1100");

            Assert.True(WaitUntil(() => Phase == GamePhase.TOUCHDOWN, 2));
            Assert.Equal(1, Game.ScoreTeamA);
            Assert.Equal(0.07f, Time.timeScale);
            string stop = Screen();
            Assert.Contains("[TimeStopView]", stop);
            Assert.Contains("Title: sprite TouchDownIMG", stop);
            Assert.Contains("ScoreTeamA: \"1\"", stop);

            // Lifting the finger stops steering, so the count below covers only the pause after
            // the touchdown until the next kickoff.
            Do("up 540 1100");
            int frames = StepUntil(() => Phase == GamePhase.KICKOFF, 300);
            Assert.InRange(frames, 175, 182);
            Assert.Equal(1, Game.ScoreTeamA);
            Assert.Equal(1f, Time.timeScale);
            Assert.Null(TheBall.Holder);
            Assert.Equal(Vector3.zero, TheBall.transform.position);
            // After the restart the ball is loose at the origin and every player is back on its
            // spawn point.
            Assert.All(Players, p => Assert.Equal(p.m_SpawnPosition.position, p.transform.position));

            // The AI scores against the user the same way.
            Player opponent = TeamPlayer(Team.B, 0);
            // The opponent scores at the other end, at negative z.
            Place(opponent, 0, -580);
            TheBall.Holder = opponent;
            Assert.True(WaitUntil(() => Phase == GamePhase.TOUCHDOWN, 2));
            Assert.Equal(1, Game.ScoreTeamA);
            Assert.Equal(1, Game.ScoreTeamB);
        }

        [Fact]
        public void RunningIntoTheHolderTacklesItOtherContactsBumpAndWallsPushBack()
        {
            Launch();
            Do(c_Play);
            // The holder is 15 units ahead of the user in +z, where the user runs, so the contact
            // is the user running into it; RunningBackFirstIntoTheHolderBumpsAndLeavesItTheBall
            // places it behind instead.
            Player holder = TeamPlayer(Team.B, 0);
            Place(User, -250, 0);
            Place(holder, -250, 15);
            TheBall.Holder = holder;
            // One frame is enough for the contact to resolve the tackle, pass the ball and count
            // it in the user's stats.
            EngineLoop.Step();

            Assert.Equal(MoveState.Ragdoll, holder.State);
            Assert.NotNull(Object.FindObjectOfType<RagDoll>());
            Assert.Same(User, TheBall.Holder);
            Assert.Equal(1, User.m_StatsRecorder.m_Stats.m_Tackle);

            Player a = TeamPlayer(Team.A, 5), b = TeamPlayer(Team.B, 5);
            // Two non-holders 15 units apart make a plain contact, and both are bumped apart by
            // more than 40 units within 0.2 s.
            Place(a, 250, -400);
            Place(b, 250, -385);
            EngineLoop.Step();
            Assert.Equal(MoveState.Bumped, a.State);
            Assert.Equal(MoveState.Bumped, b.State);
            Do("wait 0.2");
            Assert.True((a.transform.position - b.transform.position).magnitude > 40f);

            Player runner = TeamPlayer(Team.A, 4);
            // At x 305 the runner meets the side wall and is pushed back inside x 300.
            Place(runner, 305, -200);
            EngineLoop.Step();
            Assert.Equal(MoveState.Bumped, runner.State);
            Assert.True(runner.transform.position.x < 300f);
        }

        [Fact]
        public void ShockWaveOnPickupBumpsNearbyOpponentsAndSlowsTime()
        {
            Launch("With_AB3_BallShockWave");
            Do(c_Play);
            Player opponent = TeamPlayer(Team.B, 1), ally = TeamPlayer(Team.A, 1);
            Place(User, -250, -400);
            // The opponent and the ally are each 40 units from the user on opposite sides, so the
            // shock wave is expected to bump only the opponent.
            Place(opponent, -210, -400);
            Place(ally, -290, -400);
            // The ball is put on the user instead of set as Holder, so the pickup goes through the
            // normal touch path that fires the shock wave.
            TheBall.transform.position = User.transform.position;
            EngineLoop.Step();

            Assert.Same(User, TheBall.Holder);
            Assert.Equal(MoveState.Bumped, opponent.State);
            Assert.Equal(MoveState.Run, ally.State);
            Assert.True(Time.timeScale < 1f);
            Assert.Equal(1, Count("FxShockWave(Clone)"));
            Do("wait 0.5");
            Assert.Equal(1f, Time.timeScale);
        }

        [Fact]
        public void ATackledHolderStaysDownUnderTheTacklersShockWave()
        {
            Launch("With_AB3_BallShockWave");
            Do(c_Play);
            Player holder = TeamPlayer(Team.B, 0);
            TheBall.Holder = holder;
            Place(User, -250, 0);
            Place(holder, -250, 15);
            EngineLoop.Step();

            Assert.Same(User, TheBall.Holder);
            // After 1.2 s the tackled holder is still in Ragdoll.
            Do("wait 1.2");
            Assert.Equal(MoveState.Ragdoll, holder.State);
        }

        [Fact]
        public void MatchEffectsFollowTheBallTheUserAndTheContacts()
        {
            Launch();
            // The trail stays off until Play, so the ball is reset first to start from the menu
            // state.
            TheBall.Reset();
            TrailRenderer trail = Object.FindObjectOfType<BallSkin>().GetComponentInChildren<TrailRenderer>(true);
            Assert.False(trail.enabled);
            Do(c_Play);
            Assert.True(trail.enabled);

            // A loose ball in view: the ground marker under it.
            BallHUD hud = Object.FindObjectOfType<BallHUD>();
            Transform ground = hud.transform.Find("GroundSign"), sign = hud.transform.Find("HUDSignVisual");
            Assert.True(ground.gameObject.activeSelf);
            Assert.False(sign.gameObject.activeSelf);
            // Flat is expected to drop the ball's height, so the ground sign sits under the ball.
            Assert.Equal(TheBall.transform.position.Flat(), ground.position);

            // Held off screen: the sign at the screen edge.
            Player opponent = TeamPlayer(Team.B, 5);
            Place(User, -250, -400);
            // The opponent is 530 units to the user's side, far enough that the ball is off screen
            // and the HUD switches from the ground marker to the edge sign.
            Place(opponent, 280, -400);
            TheBall.Holder = opponent;
            Do("wait 0.05");
            Assert.False(ground.gameObject.activeSelf);
            Assert.True(sign.gameObject.activeSelf);

            // The camera follows the user.
            Assert.Equal(User.transform.position + new Vector3(0, 400, -300), MainCamera.Instance.transform.position);

            // The count is taken first because earlier contacts may already have spawned effects;
            // one contact adds two.
            int effects = Count("FxCollision(Clone)");
            Place(TeamPlayer(Team.A, 5), -200, 200);
            Place(TeamPlayer(Team.B, 4), -200, 215);
            EngineLoop.Step();
            Assert.Equal(effects + 2, Count("FxCollision(Clone)"));
        }

        [Fact]
        public void MainMenuHeaderMovesOnlyForItsDeviceShape()
        {
            try
            {
                Launch();
                Transform header = Dalmevan.LevelViews.MainMenuView.Instance.transform.Find("Header");
                Assert.Equal(new Vector3(0, -40, 0), header.position);

                // A second Launch at a 1536x2048 screen leaves the header at zero, while 1080x1920
                // lowers it by 40; the finally block restores 1080x1920 so later tests keep that
                // resolution even when an assert fails.
                UnityEngine.Screen.SetResolution(1536, 2048, true);
                Launch();
                header = Dalmevan.LevelViews.MainMenuView.Instance.transform.Find("Header");
                Assert.Equal(Vector3.zero, header.position);
            }
            finally
            {
                UnityEngine.Screen.SetResolution(1080, 1920, true);
            }
        }

        [Fact]
        public void ResultScreenShowsTheUsersStatsOfTheMatch()
        {
            Launch();
            // A three-second clock lets the match end soon after the scripted plays.
            Game.SetTime(3);
            Do(c_Play);
            Player holder = TeamPlayer(Team.B, 0);
            Place(User, -250, 0);
            Place(holder, -250, 15);
            TheBall.Holder = holder;
            // This tackle gives the one tackle the result screen reports.
            EngineLoop.Step();
            Assert.Same(User, TheBall.Holder);

            // An opponent close by falls behind: a dodge.
            Player chaser = TeamPlayer(Team.B, 1);
            // The chaser is first brought within reach of the user, then dropped 150 units behind,
            // which the game records as one dodge.
            chaser.transform.position = User.transform.position + new Vector3(15, 0, -28);
            EngineLoop.Step();
            chaser.transform.position = User.transform.position + new Vector3(0, 0, -150);
            EngineLoop.Step();

            // From z 590 the drag carries the user into the end zone for the one touchdown.
            Place(User, -250, 590);
            Do("down 540 800", "move 540 1100");
            Assert.True(WaitUntil(() => Phase == GamePhase.SUCCESS, 8));

            string screen = Screen();
            Assert.Contains("Touchdowns: \"1\"", screen);
            Assert.Contains("Tackles: \"1\"", screen);
            Assert.Contains("Dodges: \"1\"", screen);
            StatsDisplayer stats = Dalmevan.LevelViews.SuccessView.Instance.m_StatsDisplayer;
            // The yards number is read from its Text child named Yards, because the Screen text is
            // only searched for the other stats.
            Assert.InRange(int.Parse(stats.GetComponentsInChildren<UnityEngine.UI.Text>().First(t => t.name == "Yards").text), 45, 48);
        }
        #endregion

        #region Rules
        [Fact]
        public void OnlyAFreePlayerTouchingALooseBallDuringKickoffTakesIt()
        {
            Launch();
            // Before Play a touch does nothing: the ball stays loose.
            TheBall.transform.position = User.transform.position;
            EngineLoop.Step();
            Assert.Null(TheBall.Holder);

            Do(c_Play);
            // The ball is moved far away and a frame is stepped before each new try, so each try
            // starts from no contact.
            TheBall.transform.position = new Vector3(0, 0, 1000);
            EngineLoop.Step();
            // A Bumped player is not free and cannot take the ball; the same touch works once the
            // state is Run again.
            User.State = MoveState.Bumped;
            TheBall.transform.position = User.transform.position;
            EngineLoop.Step();
            Assert.Null(TheBall.Holder);

            TheBall.transform.position = new Vector3(0, 0, 1000);
            EngineLoop.Step();
            User.State = MoveState.Run;
            TheBall.transform.position = User.transform.position;
            EngineLoop.Step();
            Assert.Same(User, TheBall.Holder);

            // A held ball is not taken by touching it.
            Player ally = TeamPlayer(Team.A, 3);
            // The ally touches the user 22 units to the side, and the held ball stays with the
            // user.
            ally.transform.position = User.transform.position + new Vector3(22, 0, 0);
            EngineLoop.Step();
            Assert.Same(User, TheBall.Holder);
        }

        [Fact]
        public void RunningBackFirstIntoTheHolderBumpsAndLeavesItTheBall()
        {
            Launch();
            Do(c_Play);
            Player holder = TeamPlayer(Team.B, 0);
            Place(User, -250, 0);
            // The holder is 15 units behind the user, so the user backs into it: both are bumped,
            // the holder keeps the ball and no tackle is counted.
            Place(holder, -250, -15);
            TheBall.Holder = holder;
            EngineLoop.Step();

            Assert.Same(holder, TheBall.Holder);
            Assert.Equal(MoveState.Bumped, holder.State);
            Assert.Equal(MoveState.Bumped, User.State);
            Assert.Equal(0, User.m_StatsRecorder.m_Stats.m_Tackle);
        }

        [Fact]
        public void HolderPassesToATouchedAllyOnlyWithAllyPass()
        {
            Launch();
            Do(c_Play);
            Player ally = TeamPlayer(Team.A, 1);
            Place(User, -250, -400);
            Place(ally, -250, -385);
            TheBall.Holder = User;
            EngineLoop.Step();
            Assert.Same(User, TheBall.Holder);
            // Without AllyPass, contact with a teammate is a plain bump and the holder keeps the
            // ball.
            Assert.Equal(MoveState.Bumped, ally.State);

            Do("tap SROptions.AllyPass true", "wait 0.5");
            // The players are placed again because the earlier bump pushed them apart.
            Place(User, -250, -400);
            Place(ally, -250, -385);
            EngineLoop.Step();
            Assert.Same(ally, TheBall.Holder);
        }

        [Fact]
        public void AHolderOutsideTheSideLinesScoresNothing()
        {
            Launch();
            Do(c_Play);
            // At x -463 the holder is past z 600 but outside the side lines, so the phase stays
            // KICKOFF with no touchdown.
            Place(User, -463, 620);
            TheBall.Holder = User;
            Do("wait 0.5");
            Assert.Equal(GamePhase.KICKOFF, Phase);
        }

        [Fact]
        public void WithoutFingerTheUserRunsOnlyWithAutoRun()
        {
            Launch();
            Do(c_Play, "wait 0.5");
            Vector3 spawn = User.m_SpawnPosition.position;
            // With no finger input the user stays within one unit of its spawn point.
            Assert.True((User.transform.position - spawn).magnitude < 1f);

            Do("tap SROptions.AutoRun true", "wait 0.5");
            Assert.True(User.transform.position.z - spawn.z > 40f);
        }
        #endregion
    }
}
