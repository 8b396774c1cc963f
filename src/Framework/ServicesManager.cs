// Stand-in for the sign-in and leaderboard service, which is not part of this build.
using UnityEngine;

namespace Framework
{
    public class ServicesManager : Singleton<ServicesManager>
    {
        protected ServicesManager()
        {
        }

        public void ShowLeaderBoard()
        {
            Debug.Log("leaderboard: stand-in, the service is not here");
        }
    }
}
