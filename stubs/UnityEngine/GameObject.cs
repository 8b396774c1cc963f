// Stand-in for Unity's GameObject: a named node that holds a Transform and other components.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public sealed class GameObject : Object
    {
        internal readonly List<Component> components = new List<Component>();
        bool active = true;

        /// <summary>
        /// A Transform type among componentTypes, such as RectTransform, takes the Transform's place.
        /// </summary>
        public GameObject(string name, params Type[] componentTypes)
        {
            this.name = name;
            Type transformType = Array.Find(componentTypes, typeof(Transform).IsAssignableFrom) ?? typeof(Transform);
            transform = (Transform)Activator.CreateInstance(transformType);
            Attach(transform);
            foreach (Type type in componentTypes)
                if (type != transformType) AddComponent(type);
            Engine.objects.Add(this);
        }

        public Transform transform { get; private set; }

        public bool activeSelf
        {
            get { return active; }
        }

        public bool activeInHierarchy
        {
            get { return !destroyed && active && (transform.parent == null || transform.parent.gameObject.activeInHierarchy); }
        }

        /// <summary>
        /// An object that becomes active for the first time gets its Awake calls.
        /// </summary>
        public void SetActive(bool value)
        {
            bool wasActive = activeInHierarchy;
            active = value;
            // Only Awake follows activation; Unity also sends OnEnable when an object becomes
            // active and OnDisable when it goes inactive, which this stub does not.
            if (!wasActive && activeInHierarchy) Engine.AwakeAll(this);
        }

        public Component AddComponent(Type type)
        {
            Component component = (Component)Activator.CreateInstance(type, true);
            Attach(component);
            if (activeInHierarchy) Engine.Awake(component);
            return component;
        }

        public T AddComponent<T>() where T : Component
        {
            return (T)AddComponent(typeof(T));
        }

        public T GetComponent<T>()
        {
            foreach (Component component in components)
                if (component is T found) return found;
            return default(T);
        }

        void Attach(Component component)
        {
            component.owner = this;
            components.Add(component);
        }

        internal GameObject Clone(Dictionary<Object, Object> clones)
        {
            GameObject copy = new GameObject(name, transform.GetType());
            copy.active = active;
            // Only the local position is carried over; Unity's clone also keeps the rotation and
            // scale.
            copy.transform.localPosition = transform.localPosition;
            clones[this] = copy;
            clones[transform] = copy.transform;
            foreach (Transform child in transform)
                child.gameObject.Clone(clones).transform.SetParent(copy.transform, false);
            foreach (Component component in components)
            {
                if (component is Transform) continue;
                // A fresh instance: Instantiate then copies only public fields of Behaviours,
                // whereas Unity also copies serialized private fields and the data of other
                // components.
                Component componentCopy = (Component)Activator.CreateInstance(component.GetType(), true);
                copy.Attach(componentCopy);
                clones[component] = componentCopy;
            }
            return copy;
        }

        /// <summary>
        /// Children and components are destroyed with the object.
        /// </summary>
        internal override void DestroyNow()
        {
            foreach (Transform child in transform) child.gameObject.DestroyNow();
            foreach (Component component in components) component.destroyed = true;
            destroyed = true;
            if (!ReferenceEquals(transform.parent, null)) transform.parent.children.Remove(transform);
            Engine.objects.Remove(this);
        }
    }
}
