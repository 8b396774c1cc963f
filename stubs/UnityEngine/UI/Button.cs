// Stand-in for Unity's UI Button: the host calls the handlers that a button's click would.
namespace UnityEngine.UI
{
    public class Button : Behaviour
    {
        public SpriteState spriteState;
    }
}
