// Stand-in for Unity's Quaternion: only the identity rotation, which the stand-in's Transform ignores.
namespace UnityEngine
{
    public struct Quaternion
    {
        public static Quaternion identity
        {
            get { return new Quaternion(); }
        }
    }
}
