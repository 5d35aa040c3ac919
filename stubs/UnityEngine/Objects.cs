// Stand-in for the game engine's object model (UnityEngine): objects, game objects, components and
// transforms, with the members the game's scripts call. Lifecycle calls go through Engine.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
    public class Object
    {
        public virtual string name { get; set; }

        /// <summary>Takes a game object out of the scene: its behaviours are disabled and leave the
        /// player loop, and it leaves its parent.</summary>
        public static void Destroy(Object obj)
        {
            // Unlike Unity, where Destroy takes any Object, waits until the end of the frame and
            // makes later == null checks true, this stub casts to GameObject, so a Component
            // throws InvalidCastException, and it acts at once with no null overload.
            GameObject go = (GameObject)obj;
            go.SetActive(false);
            go.transform.parent = null;
            Engine.Forget(go);
        }

        /// <summary>A deep copy of the object's GameObject tree: references inside the tree point
        /// at the copies, references outside it stay as they are.</summary>
        public static T Instantiate<T>(T original) where T : Object
        {
            GameObject source = original as GameObject ?? ((Component)(Object)original).gameObject;
            var map = new Dictionary<object, object>(ReferenceEqualityComparer.Instance);
            Engine.suspended++;
            GameObject copy = CloneTree(source, map);
            foreach (KeyValuePair<object, object> pair in new List<KeyValuePair<object, object>>(map))
                if (pair.Key is Component && !(pair.Key is Transform))
                    CopyFields(pair.Key, pair.Value, typeof(Component), map);
            Engine.suspended--;
            Engine.Refresh(copy);
            return (T)map[original];
        }

        static GameObject CloneTree(GameObject source, Dictionary<object, object> map)
        {
            GameObject copy = new GameObject(source.name + "(Clone)");
            copy.activeSelfValue = source.activeSelf;
            map[source] = copy;
            map[source.transform] = copy.transform;
            copy.transform.localPosition = source.transform.localPosition;
            copy.transform.localRotation = source.transform.localRotation;
            copy.transform.localScale = source.transform.localScale;
            foreach (Component c in source.components)
            {
                if (c is Transform) continue;
                map[c] = copy.Attach((Component)Activator.CreateInstance(c.GetType(), true));
            }
            foreach (Transform child in source.transform.children.ToArray())
                CloneTree(child.gameObject, map).transform.parent = copy.transform;
            return copy;
        }

        static void CopyFields(object from, object to, Type stop, Dictionary<object, object> map)
        {
            for (Type t = from.GetType(); t != stop && t != null; t = t.BaseType)
            {
                foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                {
                    // Unity copies only public or [SerializeField] fields; this stub also copies
                    // private fields, skipping only [NonSerialized] fields and delegates.
                    if (f.IsNotSerialized || typeof(Delegate).IsAssignableFrom(f.FieldType)) continue;
                    object value = f.GetValue(from);
                    if (value != null && !IsCopied(value.GetType())) continue;
                    f.SetValue(to, Remap(value, map));
                }
            }
        }

        static bool IsCopied(Type t)
        {
            return t.IsValueType || t == typeof(string) || t.IsArray || typeof(Object).IsAssignableFrom(t)
                || (t.IsSerializable && !t.FullName.StartsWith("System.")) || (t.IsGenericType && t.GetGenericTypeDefinition() == typeof(List<>));
        }

        static object Remap(object value, Dictionary<object, object> map)
        {
            if (value == null || value is string || value.GetType().IsValueType) return value;
            object mapped;
            if (map.TryGetValue(value, out mapped)) return mapped;
            if (value is Object) return value;
            if (value is Array)
            {
                Array a = (Array)value;
                Array copy = Array.CreateInstance(a.GetType().GetElementType(), a.Length);
                for (int i = 0; i < a.Length; i++) copy.SetValue(Remap(a.GetValue(i), map), i);
                return copy;
            }
            if (value is IList)
            {
                IList list = (IList)Activator.CreateInstance(value.GetType());
                foreach (object item in (IList)value) list.Add(Remap(item, map));
                return list;
            }
            object clone = Activator.CreateInstance(value.GetType(), true);
            map[value] = clone;
            CopyFields(value, clone, typeof(object), map);
            return clone;
        }
    }

    public sealed class GameObject : Object
    {
        internal List<Component> components = new List<Component>();
        internal bool activeSelfValue = true;
        public Transform transform { get; private set; }

        public GameObject() : this("GameObject") { }

        public GameObject(string name)
        {
            this.name = name;
            transform = (Transform)Attach(new Transform());
        }

        internal Component Attach(Component c)
        {
            c.gameObject = this;
            components.Add(c);
            return c;
        }

        public bool activeSelf { get { return activeSelfValue; } }

        public bool activeInHierarchy
        {
            get { return activeSelfValue && (transform.parent == null || transform.parent.gameObject.activeInHierarchy); }
        }

        /// <summary>The old engine's name for activeSelf.</summary>
        public bool active { get { return activeSelf; } set { SetActive(value); } }

        public void SetActive(bool value)
        {
            if (activeSelfValue == value) return;
            activeSelfValue = value;
            Engine.Refresh(this);
        }

        public void SetActiveRecursively(bool value)
        {
            SetTree(value);
            Engine.Refresh(this);
        }

        void SetTree(bool value)
        {
            activeSelfValue = value;
            foreach (Transform child in transform.children) child.gameObject.SetTree(value);
        }

        public T GetComponent<T>()
        {
            foreach (Component c in components)
                if (c is T) return (T)(object)c;
            return default(T);
        }

        public T AddComponent<T>() where T : Component
        {
            return (T)AddComponent(typeof(T));
        }

        /// <summary>Adds the component whose class has this name, from any loaded assembly.</summary>
        public Component AddComponent(string className)
        {
            foreach (Assembly a in AppDomain.CurrentDomain.GetAssemblies())
            {
                Type t = a.GetType(className);
                if (t != null) return AddComponent(t);
            }
            return null;
        }

        public Component AddComponent(Type type)
        {
            Component c = Attach((Component)Activator.CreateInstance(type, true));
            Engine.Refresh(c);
            return c;
        }

        /// <summary>Calls the method of that name on every component of this object.</summary>
        public void SendMessage(string methodName)
        {
            // A method that no component has is skipped silently here, where Unity's default
            // SendMessage logs an error for a message with no receiver.
            foreach (Component c in components.ToArray()) Engine.Call(c, methodName);
        }
    }

    public class Component : Object
    {
        [NonSerialized] GameObject owner;
        public GameObject gameObject { get { return owner; } internal set { owner = value; } }
        public Transform transform { get { return owner.transform; } }
        public override string name { get { return owner.name; } set { owner.name = value; } }
        public T GetComponent<T>() { return owner.GetComponent<T>(); }
    }

    public class Behaviour : Component
    {
        bool enabledValue = true;
        [NonSerialized] internal bool awoken, started, running;

        public bool enabled
        {
            get { return enabledValue; }
            set
            {
                if (enabledValue == value) return;
                enabledValue = value;
                Engine.Refresh(this);
            }
        }
    }

    public class MonoBehaviour : Behaviour { }

    public class Transform : Component
    {
        [NonSerialized] Transform parentValue;
        [NonSerialized] internal List<Transform> children = new List<Transform>();
        public Vector3 localPosition;
        public Quaternion localRotation = Quaternion.identity;
        public Vector3 localScale = Vector3.one;

        public Transform parent
        {
            get { return parentValue; }
            set
            {
                // Unity's parent setter keeps the world position; this stub keeps the local
                // values, so the world position changes when the parent changes.
                if (parentValue != null) parentValue.children.Remove(this);
                parentValue = value;
                if (value != null) value.children.Add(this);
                Engine.Refresh(gameObject);
            }
        }

        public Vector3 position
        {
            get { return parentValue == null ? localPosition : parentValue.TransformPoint(localPosition); }
            set { localPosition = parentValue == null ? value : parentValue.InverseTransformPoint(value); }
        }

        public Quaternion rotation
        {
            get { return parentValue == null ? localRotation : parentValue.rotation * localRotation; }
            set { localRotation = parentValue == null ? value : Quaternion.Inverse(parentValue.rotation) * value; }
        }

        public Vector3 forward { get { return rotation * Vector3.forward; } }

        public Vector3 TransformPoint(Vector3 point)
        {
            Vector3 p = localRotation * Vector3.Scale(localScale, point) + localPosition;
            return parentValue == null ? p : parentValue.TransformPoint(p);
        }

        public Vector3 InverseTransformPoint(Vector3 point)
        {
            Vector3 p = parentValue == null ? point : parentValue.InverseTransformPoint(point);
            p = Quaternion.Inverse(localRotation) * (p - localPosition);
            return new Vector3(p.x / localScale.x, p.y / localScale.y, p.z / localScale.z);
        }
    }
}
