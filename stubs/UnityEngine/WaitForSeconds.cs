// Stand-in for Unity's WaitForSeconds: a coroutine resumes after this many seconds of scaled time,
// so it stalls while Time.timeScale is 0.
namespace UnityEngine
{
    public class WaitForSeconds
    {
        internal readonly float seconds;

        public WaitForSeconds(float seconds)
        {
            this.seconds = seconds;
        }
    }
}
