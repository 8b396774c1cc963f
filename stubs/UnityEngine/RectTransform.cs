// Stand-in for Unity's RectTransform: the Transform of a UI element, with its size and anchors.
namespace UnityEngine
{
    public class RectTransform : Transform
    {
        public Vector2 sizeDelta;
        public Vector2 anchorMin;
        public Vector2 anchorMax;
    }
}
