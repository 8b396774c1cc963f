// Stand-in for Unity's UnityEngine.Object: names, cloning, destruction and the scene search.
// A destroyed object compares equal to null, as in Unity.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
    public class Object
    {
        string objectName;
        internal bool destroyed;

        public virtual string name
        {
            get { return objectName; }
            set { objectName = value; }
        }

        public static bool operator ==(Object a, Object b)
        {
            bool aIsNull = ReferenceEquals(a, null) || a.destroyed;
            bool bIsNull = ReferenceEquals(b, null) || b.destroyed;
            if (aIsNull || bIsNull) return aIsNull && bIsNull;
            return ReferenceEquals(a, b);
        }

        public static bool operator !=(Object a, Object b)
        {
            return !(a == b);
        }

        public static implicit operator bool(Object o)
        {
            return o != null;
        }

        public override bool Equals(object other)
        {
            return ReferenceEquals(this, other);
        }

        public override int GetHashCode()
        {
            return base.GetHashCode();
        }

        /// <summary>
        /// Clones the object with its children and components. Public fields are copied, and a
        /// reference into the original's hierarchy, in a list or array too, names the clone's own.
        /// </summary>
        public static GameObject Instantiate(GameObject original, Vector3 position, Quaternion rotation)
        {
            Dictionary<Object, Object> clones = new Dictionary<Object, Object>();
            GameObject copy = original.Clone(clones);
            foreach (KeyValuePair<Object, Object> pair in clones)
            {
                if (pair.Key is Behaviour behaviour)
                {
                    foreach (FieldInfo field in behaviour.GetType().GetFields(BindingFlags.Public | BindingFlags.Instance))
                        field.SetValue(pair.Value, Remap(field.GetValue(behaviour), clones));
                    ((Behaviour)pair.Value).enabled = behaviour.enabled;
                }
            }
            copy.transform.position = position;
            if (copy.activeInHierarchy) Engine.AwakeAll(copy);
            return copy;
        }

        static object Remap(object value, Dictionary<Object, Object> clones)
        {
            if (value is Object o && clones.TryGetValue(o, out Object clone)) return clone;
            if (!(value is IList list)) return value;
            IList copy = value is Array ? Array.CreateInstance(value.GetType().GetElementType(), list.Count) : (IList)Activator.CreateInstance(value.GetType());
            for (int i = 0; i < list.Count; i++)
            {
                if (copy.IsFixedSize) copy[i] = Remap(list[i], clones);
                else copy.Add(Remap(list[i], clones));
            }
            return copy;
        }

        /// <summary>
        /// Takes effect at the end of the frame, or after the delay in scaled time.
        /// </summary>
        public static void Destroy(Object obj, float delay = 0f)
        {
            Engine.DestroyLater(obj, delay);
        }

        public static void DestroyImmediate(Object obj)
        {
            obj.DestroyNow();
        }

        internal virtual void DestroyNow()
        {
            destroyed = true;
        }

        /// <summary>
        /// Searches the components of active objects, whether or not their Awake has run.
        /// </summary>
        public static Object FindObjectOfType(Type type)
        {
            foreach (GameObject gameObject in Engine.ActiveObjects())
                foreach (Component component in gameObject.components)
                    if (type.IsInstanceOfType(component)) return component;
            return null;
        }

        public static T FindObjectOfType<T>() where T : Object
        {
            return (T)FindObjectOfType(typeof(T));
        }

        public static T[] FindObjectsOfType<T>() where T : Object
        {
            List<T> found = new List<T>();
            foreach (GameObject gameObject in Engine.ActiveObjects())
                foreach (Component component in gameObject.components)
                    if (component is T t) found.Add(t);
            return found.ToArray();
        }
    }
}
