// Stand-in for UnityEngine.MonoBehaviour (Unity engine): a game script; messages come from EngineLoop; coroutines and Invoke.
using System.Collections;

namespace UnityEngine
{
    public class MonoBehaviour : Behaviour
    {
        // Player-loop state.
        internal bool e_Awoken;
        internal bool e_OnEnableCalled;
        internal bool e_Started;
        internal int e_Order;
        internal long e_Seq;

        #region Coroutines

        public Coroutine StartCoroutine(IEnumerator routine)
        {
            if (!gameObject.activeInHierarchy)
            {
                Debug.LogError("Coroutine couldn't be started because the game object '" + name + "' is inactive!");
                return null;
            }
            var coroutine = new Coroutine(this, routine);
            EngineLoop.s_Coroutines.Add(coroutine);
            EngineLoop.Resume(coroutine);
            return coroutine;
        }

        public void StopAllCoroutines()
        {
            EngineLoop.StopCoroutines(this);
        }

        #endregion

        #region Invoke (scaled time)

        public void Invoke(string methodName, float time)
        {
            EngineLoop.s_Invokes.Add(new EngineLoop.PendingInvoke(this, methodName, EngineLoop.ScaledNow + time, -1f));
        }

        public void InvokeRepeating(string methodName, float time, float repeatRate)
        {
            EngineLoop.s_Invokes.Add(new EngineLoop.PendingInvoke(this, methodName, EngineLoop.ScaledNow + time, repeatRate));
        }

        public void CancelInvoke()
        {
            EngineLoop.CancelInvokes(this, null);
        }

        public void CancelInvoke(string methodName)
        {
            EngineLoop.CancelInvokes(this, methodName);
        }

        #endregion
    }
}
