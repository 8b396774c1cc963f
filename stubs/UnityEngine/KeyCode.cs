// Stand-in for Unity's KeyCode: the keys this project reads.
namespace UnityEngine
{
    public enum KeyCode
    {
        Escape,
        LeftArrow,
        RightArrow
    }
}
