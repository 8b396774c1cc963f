// Stand-in for Unity's player loop, driven by the host: Frame runs one frame, Send passes an
// application message (OnApplicationPause) to the scripts, and messages holds what the device and
// service stand-ins were asked, for the host's screen.
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
    public static class Engine
    {
        internal static readonly List<GameObject> objects = new List<GameObject>();
        internal static readonly List<Routine> routines = new List<Routine>();
        static readonly List<KeyValuePair<Object, double>> destroys = new List<KeyValuePair<Object, double>>();
        static readonly Dictionary<string, MethodInfo> methods = new Dictionary<string, MethodInfo>();
        static double time;
        static int frame;

        public static readonly List<string> messages = new List<string>();

        /// <summary>
        /// Set by Application.Quit: no frame runs after it.
        /// </summary>
        public static bool quit { get; internal set; }

        /// <summary>
        /// Unloads the scene and starts the clock again, for a new scene.
        /// </summary>
        public static void Reset()
        {
            foreach (GameObject gameObject in objects.ToArray()) gameObject.DestroyNow();
            routines.Clear();
            destroys.Clear();
            messages.Clear();
            time = 0;
            frame = 0;
            quit = false;
            Time.timeScale = 1f;
            Time.deltaTime = 0f;
            Time.unscaledDeltaTime = 0f;
            Input.Reset();
        }

        /// <summary>
        /// One frame: Start, Update, coroutines, end-of-frame yields, due destroys, and the frame's
        /// key-down and key-up clear.
        /// </summary>
        public static void Frame(float seconds)
        {
            if (quit) return;
            frame++;
            Time.unscaledDeltaTime = seconds;
            Time.deltaTime = seconds * Time.timeScale;
            time += Time.deltaTime;
            List<MonoBehaviour> behaviours = new List<MonoBehaviour>();
            foreach (GameObject gameObject in ActiveObjects())
                foreach (Component component in gameObject.components)
                    if (component is MonoBehaviour behaviour) behaviours.Add(behaviour);
            foreach (MonoBehaviour behaviour in behaviours)
            {
                if (behaviour.started || !Runs(behaviour)) continue;
                behaviour.started = true;
                Call(behaviour, "Start");
            }
            // Only Start and Update run in this stub; Unity's player loop also calls FixedUpdate
            // and LateUpdate.
            foreach (MonoBehaviour behaviour in behaviours)
                if (Runs(behaviour)) Call(behaviour, "Update");
            foreach (Routine routine in routines.ToArray())
                if (!(routine.wait is WaitForEndOfFrame) && routine.frame < frame && time + 1e-6 >= routine.resumeAt) Resume(routine);
            foreach (Routine routine in routines.ToArray())
                if (routine.wait is WaitForEndOfFrame) Resume(routine);
            foreach (KeyValuePair<Object, double> destroy in destroys.ToArray())
            {
                if (time + 1e-6 < destroy.Value) continue;
                destroys.Remove(destroy);
                // The object goes without OnDisable or OnDestroy messages, which Unity sends to
                // the scripts of a destroyed object.
                if (destroy.Key != null) destroy.Key.DestroyNow();
            }
            Input.EndFrame();
        }

        public static void Send(string message, params object[] args)
        {
            foreach (GameObject gameObject in ActiveObjects())
                foreach (Component component in gameObject.components.ToArray())
                    Call(component, message, args);
        }

        internal static GameObject[] ActiveObjects()
        {
            return objects.FindAll(o => o.activeInHierarchy).ToArray();
        }

        static bool Runs(Behaviour behaviour)
        {
            return behaviour.enabled && behaviour.gameObject.activeInHierarchy;
        }

        internal static void Call(Component component, string message, params object[] args)
        {
            string key = component.GetType().FullName + "." + message;
            if (!methods.TryGetValue(key, out MethodInfo method))
            {
                method = component.GetType().GetMethod(message, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
                methods[key] = method;
            }
            if (method != null) method.Invoke(component, method.GetParameters().Length == 0 ? null : args);
        }

        internal static void Awake(Component component)
        {
            if (!(component is MonoBehaviour behaviour) || behaviour.awoken) return;
            behaviour.awoken = true;
            // Only Awake is called; Unity follows Awake with OnEnable on an enabled script, which
            // this stub does not send here.
            Call(behaviour, "Awake");
        }

        internal static void AwakeAll(GameObject gameObject)
        {
            foreach (Component component in gameObject.components.ToArray()) Awake(component);
            foreach (Transform child in gameObject.transform)
                if (child.gameObject.activeInHierarchy) AwakeAll(child.gameObject);
        }

        internal static void StartRoutine(MonoBehaviour owner, IEnumerator body)
        {
            Routine routine = new Routine { owner = owner, body = body };
            routines.Add(routine);
            Step(routine);
        }

        /// <summary>
        /// A stopped routine, or one whose object is destroyed or inactive, does not go on.
        /// </summary>
        static void Resume(Routine routine)
        {
            if (!routines.Contains(routine)) return;
            if (routine.owner.gameObject.activeInHierarchy) Step(routine);
            else routines.Remove(routine);
        }

        static void Step(Routine routine)
        {
            if (!routine.body.MoveNext())
            {
                routines.Remove(routine);
                return;
            }
            routine.wait = routine.body.Current;
            routine.frame = frame;
            routine.resumeAt = routine.wait is WaitForSeconds wait ? time + wait.seconds : 0;
        }

        internal static void DestroyLater(Object obj, float delay)
        {
            destroys.Add(new KeyValuePair<Object, double>(obj, time + delay));
        }
    }
}
