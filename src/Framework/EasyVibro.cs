using UnityEngine;

namespace Framework
{
    /// <summary>
    /// Vibrates the device, only while vibration is on.
    /// </summary>
    public class EasyVibro : Singleton<EasyVibro>
    {
        protected EasyVibro()
        {
        }

        public void Vibrate()
        {
            if (SaveManager.vibration == 1)
            {
                Handheld.Vibrate();
            }
        }
    }
}
