// Stand-in for Unity's MonoBehaviour: a script component. The frame loop (Engine) calls its
// messages and runs its coroutines.
using System.Collections;

namespace UnityEngine
{
    public class MonoBehaviour : Behaviour
    {
        internal bool awoken;
        internal bool started;

        /// <summary>
        /// Runs the routine to its first yield at once; the frame loop resumes it.
        /// </summary>
        public void StartCoroutine(IEnumerator routine)
        {
            Engine.StartRoutine(this, routine);
        }

        public void StopCoroutine(IEnumerator routine)
        {
            Engine.routines.RemoveAll(r => ReferenceEquals(r.owner, this) && r.body == routine);
        }

        public void StopAllCoroutines()
        {
            Engine.routines.RemoveAll(r => ReferenceEquals(r.owner, this));
        }
    }
}
