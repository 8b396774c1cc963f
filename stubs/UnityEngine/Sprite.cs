// Stand-in for Unity's Sprite: an image, known here by its name alone.
namespace UnityEngine
{
    public class Sprite : Object
    {
    }
}
