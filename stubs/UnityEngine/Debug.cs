// Stand-in for Unity's Debug: a message goes to Engine.messages, which the host shows.
namespace UnityEngine
{
    public static class Debug
    {
        public static void Log(object message)
        {
            Engine.messages.Add(message.ToString());
        }
    }
}
