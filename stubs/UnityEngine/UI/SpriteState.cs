// Stand-in for Unity's UI SpriteState: the sprite a button shows while pressed.
namespace UnityEngine.UI
{
    public struct SpriteState
    {
        public Sprite pressedSprite;
    }
}
