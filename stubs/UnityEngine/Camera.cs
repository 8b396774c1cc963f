// Stand-in for Unity's Camera: the scene sets the screen's aspect (width over height).
namespace UnityEngine
{
    public class Camera : Behaviour
    {
        public float aspect;
        public float orthographicSize;

        public static Camera main
        {
            get { return Object.FindObjectOfType<Camera>(); }
        }
    }
}
