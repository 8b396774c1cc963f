// Stand-in for the store's version check: the store is a server and is not part of this build.
namespace Framework
{
    /// <summary>
    /// The scene sets versionCodeOnStore, the version that the store offers.
    /// </summary>
    public class VersionManager : Singleton<VersionManager>
    {
        public int versionCodeOnStore;

        protected VersionManager()
        {
        }

        /// <summary>
        /// A version that SkipNotification recorded stays silent.
        /// </summary>
        void Start()
        {
            if (versionCodeOnStore > SaveManager.versionCode)
            {
                Singleton<GUIManager>.Instance.ShowNotificationMenu();
            }
        }
    }
}
