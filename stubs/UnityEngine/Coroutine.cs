// Stand-in for UnityEngine.Coroutine and the yield instructions (Unity engine): WaitForSeconds (scaled time),
// WaitForSecondsRealtime (unscaled), WaitForEndOfFrame; EngineLoop resumes them.
using System.Collections;

namespace UnityEngine
{
    public class YieldInstruction
    {
    }

    public sealed class Coroutine : YieldInstruction
    {
        internal readonly MonoBehaviour e_Owner;
        internal readonly IEnumerator e_Routine;
        internal bool e_Done;

        // What the routine waits for: a frame number, a time (scaled or real), the end of a frame, or another coroutine.
        internal int e_ResumeFrame;
        internal double e_ResumeTime = -1.0;
        internal bool e_Realtime;
        internal bool e_EndOfFrame;
        internal Coroutine e_WaitFor;

        internal Coroutine(MonoBehaviour _Owner, IEnumerator _Routine)
        {
            e_Owner = _Owner;
            e_Routine = _Routine;
        }
    }

    public sealed class WaitForSeconds : YieldInstruction
    {
        internal readonly float e_Seconds;

        public WaitForSeconds(float seconds)
        {
            e_Seconds = seconds;
        }
    }

    public class WaitForSecondsRealtime
    {
        public float waitTime { get; set; }

        public WaitForSecondsRealtime(float time)
        {
            waitTime = time;
        }
    }

    public sealed class WaitForEndOfFrame : YieldInstruction
    {
    }
}
