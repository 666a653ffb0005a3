// Stand-in for UnityEngine.Animator (Unity engine): keeps the state last played and the triggers set; nothing is animated.
using System.Collections.Generic;

namespace UnityEngine
{
    public class Animator : Behaviour
    {
        /// <summary>Read-back (not Unity): the state name last given to Play, or null.</summary>
        public string CurrentState { get; private set; }

        /// <summary>Read-back (not Unity): the triggers set and not reset, in the order set.</summary>
        public List<string> Triggers { get; } = new List<string>();

        public void Play(string stateName)
        {
            CurrentState = stateName;
        }

        public void SetTrigger(string name)
        {
            if (!Triggers.Contains(name))
                Triggers.Add(name);
        }

    }
}
