// Stand-in for the phone's vibrator: it shows that it was asked to vibrate.
namespace UnityEngine
{
    public static class Handheld
    {
        public static void Vibrate()
        {
            Debug.Log("vibrate");
        }
    }
}
