// Stand-in for Unity's UI Graphic: a coloured element of the canvas.
namespace UnityEngine.UI
{
    public class Graphic : Behaviour
    {
        public Color color = Color.white;
    }
}
