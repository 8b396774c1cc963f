// Stand-in for the ad network, which is not part of this build: no ad is shown and it closes at once.
using UnityEngine;

namespace Framework
{
    public class AdvertisingManager : Singleton<AdvertisingManager>
    {
        protected AdvertisingManager()
        {
        }

        /// <summary>
        /// The closed ad opens the finish menu and frees memory.
        /// </summary>
        public void ShowInterstitial()
        {
            Debug.Log("interstitial ad: stand-in, none shown");
            Singleton<GUIManager>.Instance.EnableFinishMenu();
            Singleton<GameManager>.Instance.OptimizeMemory();
        }
    }
}
