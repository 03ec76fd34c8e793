// Stands in for the Unity engine: objects, their components and transforms. There is no renderer,
// physics or sound; Frame runs the scene.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public class Object
    {
        /// <summary>
        /// Copies the original's GameObject with its children and components into the running
        /// scene. A copy's references into its own original point at the copy's parts.
        /// </summary>
        public static T Instantiate<T>(T original) where T : Object
        {
            var copies = new Dictionary<Object, Object>();
            Copy((original as Component)?.gameObject ?? original as GameObject, null, copies);
            foreach (Object copy in copies.Values){
                for(Type t = copy.GetType(); t != typeof(Object); t = t.BaseType){
                    foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)){
                        if(f.GetValue(copy) is Object o && copies.TryGetValue(o, out Object part)) f.SetValue(copy, part);
                    }
                }
            }
            return (T)copies[original];
        }

        static void Copy(GameObject original, Transform parent, Dictionary<Object, Object> copies)
        {
            var copy = new GameObject { tag = original.tag };
            copy.SetActive(original.activeSelf);
            copies[original] = copy;
            copy.transform.parent = parent;
            copy.transform.localPosition = original.transform.localPosition;
            copy.transform.eulerAngles = original.transform.eulerAngles;
            copies[original.transform] = copy.transform;
            foreach (Component c in original.components){
                if(c is Transform) continue;
                var part = (Component)c.MemberwiseClone();
                copy.components.Add(part);
                copies[c] = part;
            }
            foreach (Transform child in original.transform.children){
                Copy(child.gameObject, copy.transform, copies);
            }
        }

        /// <summary>
        /// The object is taken out of the scene at the end of the frame.
        /// </summary>
        public static void Destroy(Object obj)
        {
            Frame.destroyed.Add((GameObject)obj);
        }

        public static T FindObjectOfType<T>() where T : Object
        {
            return FindObjectsOfType<T>().FirstOrDefault();
        }

        public static T[] FindObjectsOfType<T>() where T : Object
        {
            return Frame.scene.Where(go => go.activeInHierarchy).SelectMany(go => go.components).OfType<T>().ToArray();
        }
    }

    public class Component : Object
    {
        public GameObject gameObject { get; internal set; }
        public Transform transform => gameObject.transform;

        public T GetComponent<T>()
        {
            return gameObject.GetComponent<T>();
        }
    }

    public class MonoBehaviour : Component
    {
    }

    public class GameObject : Object
    {
        public string tag = "Untagged";
        public readonly Transform transform;
        internal readonly List<Component> components = new List<Component>();
        internal bool inScene = true;
        bool active = true;

        /// <summary>
        /// A new object joins the running scene.
        /// </summary>
        public GameObject()
        {
            transform = AddComponent<Transform>();
            Frame.scene.Add(this);
        }

        public GameObject gameObject => this;
        public bool activeSelf => active;
        public bool activeInHierarchy => active && inScene && (transform.parent == null || transform.parent.gameObject.activeInHierarchy);

        public void SetActive(bool value)
        {
            active = value;
        }

        public T GetComponent<T>()
        {
            return components.OfType<T>().FirstOrDefault();
        }

        public T AddComponent<T>() where T : Component
        {
            return (T)AddComponent(typeof(T));
        }

        /// <summary>
        /// Components named by the type's RequireComponent are added first when missing.
        /// </summary>
        public Component AddComponent(Type type)
        {
            foreach (RequireComponent required in type.GetCustomAttributes(typeof(RequireComponent), true)){
                if(!components.Any(required.type.IsInstanceOfType)) AddComponent(required.type);
            }
            var component = (Component)Activator.CreateInstance(type);
            component.gameObject = this;
            components.Add(component);
            return component;
        }
    }

    /// <summary>
    /// Position relative to the parent; rotation is kept as angles and does not turn the children.
    /// </summary>
    public class Transform : Component
    {
        public Vector3 localPosition;
        public Vector3 eulerAngles;
        internal readonly List<Transform> children = new List<Transform>();
        Transform parentTransform;

        /// <summary>
        /// Setting the parent keeps the world position.
        /// </summary>
        public Transform parent
        {
            get { return parentTransform; }
            set {
                Vector3 world = position;
                parentTransform?.children.Remove(this);
                parentTransform = value;
                value?.children.Add(this);
                position = world;
            }
        }

        public Vector3 position
        {
            get { return parent == null ? localPosition : parent.position + localPosition; }
            set { localPosition = parent == null ? value : value - parent.position; }
        }

        public void Rotate(Vector3 eulers)
        {
            eulerAngles = eulerAngles + eulers;
        }
    }

    [AttributeUsage(AttributeTargets.Class, AllowMultiple = true)]
    public class RequireComponent : Attribute
    {
        public readonly Type type;

        public RequireComponent(Type type)
        {
            this.type = type;
        }
    }
}
