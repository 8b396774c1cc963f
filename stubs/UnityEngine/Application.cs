// Stand-in for Unity's Application. The identifier is this stand-in's own name. The save folder is
// PERSISTENT_DATA_PATH when that is set. There is no browser: OpenURL shows the address.
using System;
using System.IO;

namespace UnityEngine
{
    public static class Application
    {
        public static string identifier
        {
            get { return "org.unitystandin.player"; }
        }

        public static bool isEditor
        {
            get { return false; }
        }

        public static int targetFrameRate = -1;

        public static string persistentDataPath
        {
            get
            {
                return Environment.GetEnvironmentVariable("PERSISTENT_DATA_PATH")
                    ?? Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData), "unity-standin");
            }
        }

        public static void OpenURL(string url)
        {
            Debug.Log("open " + url);
        }

        /// <summary>
        /// Sends OnApplicationQuit, then the frame loop ends.
        /// </summary>
        public static void Quit()
        {
            if (Engine.quit) return;
            Engine.Send("OnApplicationQuit");
            Engine.quit = true;
        }
    }
}
