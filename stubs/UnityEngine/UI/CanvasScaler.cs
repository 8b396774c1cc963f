// Stand-in for Unity's UI CanvasScaler: the canvas's reference size and how it scales.
namespace UnityEngine.UI
{
    public class CanvasScaler : Behaviour
    {
        public Vector2 referenceResolution;
        public float matchWidthOrHeight;
    }
}
