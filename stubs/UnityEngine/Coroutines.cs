// Stand-in for the game engine: what a coroutine can yield.
using System.Collections;

namespace UnityEngine
{
    public class YieldInstruction { }

    // Resumes after this much scaled time.
    public sealed class WaitForSeconds : YieldInstruction
    {
        internal readonly float seconds;
        public WaitForSeconds(float seconds) { this.seconds = seconds; }
    }

    // Resumes at the end of the frame, once the screen is drawn.
    public sealed class WaitForEndOfFrame : YieldInstruction { }

    // A running coroutine; yielding it waits until it ends.
    public sealed class Coroutine : YieldInstruction
    {
        internal MonoBehaviour owner;
        internal IEnumerator routine;
        internal Coroutine waitFor;
        internal int frame;
        internal double until;
        internal bool endOfFrame;
        internal bool done;
    }
}
