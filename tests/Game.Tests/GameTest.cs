using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using Host;
using UnityEngine;
using Xunit;

// The engine stand-in is one static world, so tests run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace Game.Tests
{
    /// <summary>
    /// Starts the game as the host does, with its saved data in a fresh folder and Random seeded, and drives it like a user.
    /// </summary>
    public abstract class GameTest : IDisposable
    {
        protected readonly string m_DataPath = Path.Combine(Path.GetTempPath(), "game-tests-" + Guid.NewGuid().ToString("N"));
        protected readonly List<string> m_Logs = new List<string>();
        readonly List<string> m_Errors = new List<string>();

        protected GameTest()
        {
            Application.logMessageReceived += OnLog;
        }

        /// <summary>
        /// A new run of the game on this test's saved data, in the given remote cohort.
        /// </summary>
        protected void Launch(string _Cohort = null)
        {
            EngineLoop.Reset();
            Environment.SetEnvironmentVariable("REMOTE_VERSION", _Cohort);
            Application.persistentDataPath = m_DataPath;
            // A new process starts without the game's cached saved values.
            UserInfo.s_PersistentNickname = null;
            UserInfo.s_PersistentVibration = null;
            UserInfo.s_PersistentCurrency = null;
            RankingManager.s_PersistentXP = null;
            SROptions.Current.AllyPass = false;
            SROptions.Current.AutoRun = false;
            DalmevanSauce.RewardedVideoWatched = true;
            // The SDK keeps premium in memory only, so a new process starts unpaid.
            typeof(DalmevanSauce).GetField("s_IsPremium", BindingFlags.NonPublic | BindingFlags.Static).SetValue(null, false);
            UnityEngine.Random.InitState(7);
            m_Logs.Clear();
            Session.Start();
        }

        /// <summary>
        /// Runs the user's actions, one a line, and returns what they printed.
        /// </summary>
        protected static string Do(params string[] _Actions)
        {
            return string.Concat(_Actions.Select(Session.Run));
        }

        protected static string Screen()
        {
            return Session.Run("screen");
        }

        protected static GamePhase Phase => FSMManager.Instance.currentPhase;

        protected static Managers.GameManager Game => Managers.GameManager.Instance;

        protected static List<Player> Players => PlayerManager.Instance.GetPlayers();

        protected static Player User => Players.First(p => p.PlayerType == PlayerType.Human);

        /// <summary>
        /// Lets the game run until the condition holds, at most the given real seconds.
        /// </summary>
        protected static bool WaitUntil(Func<bool> _Condition, float _MaxSeconds)
        {
            for (float t = 0; t < _MaxSeconds; t += 0.1f)
            {
                if (_Condition())
                    return true;
                EngineLoop.Advance(0.1f);
            }
            return _Condition();
        }

        void OnLog(string _Condition, string _StackTrace, LogType _Type)
        {
            m_Logs.Add(_Condition);
            if (_Type == LogType.Error || _Type == LogType.Exception)
                m_Errors.Add(_Condition + "\n" + _StackTrace);
        }

        public void Dispose()
        {
            Application.logMessageReceived -= OnLog;
            EngineLoop.Reset();
            Environment.SetEnvironmentVariable("REMOTE_VERSION", null);
            if (Directory.Exists(m_DataPath))
                Directory.Delete(m_DataPath, true);
            // The game logs what it throws and goes on, as Unity does; a test fails on it all the same.
            Assert.Empty(m_Errors);
        }
    }
}
