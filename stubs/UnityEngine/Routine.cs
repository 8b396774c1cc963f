// Part of the Unity stand-in: a running coroutine and what it waits for.
using System.Collections;

namespace UnityEngine
{
    internal class Routine
    {
        public MonoBehaviour owner;
        public IEnumerator body;
        public object wait;
        public double resumeAt;
        public int frame;
    }
}
