// Stand-in for UnityEngine.GameObject: components, activation with Unity's lifecycle calls, Find and SendMessage.
using System;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
    public sealed class GameObject : Object
    {
        internal readonly List<Component> components = new List<Component>();
        internal bool activeSelfField = true;
        internal bool keptOnLoad;
        internal bool isAsset;
        Transform transformField;

        public GameObject() : this("New Game Object") { }
        public GameObject(string name) : this(name, true) { }

        internal GameObject(string name, bool inScene)
        {
            this.name = name;
            // Every object gets a RectTransform, even outside a Canvas, where Unity gives a plain
            // Transform.
            transformField = new RectTransform();
            Attach(transformField);
            if (inScene) Host.AddRoot(this);
        }

        public Transform transform { get { return transformField; } }
        public GameObject gameObject { get { return this; } }
        public bool activeSelf { get { return activeSelfField; } internal set { activeSelfField = value; } }
        public bool activeInHierarchy
        {
            get
            {
                if (!activeSelfField || destroyed) return false;
                Transform p = transformField.parent;
                return p == null ? !isAsset : p.gameObject.activeInHierarchy;
            }
        }

        internal void Attach(Component c)
        {
            c.gameObjectField = this;
            components.Add(c);
        }

        public void SetActive(bool value)
        {
            if (activeSelfField == value) return;
            bool was = activeInHierarchy;
            activeSelfField = value;
            Host.ActivationChanged(this, was);
        }

        public T AddComponent<T>() where T : Component { return (T)AddComponent(typeof(T)); }
        public Component AddComponent(Type type)
        {
            Component c = (Component)Activator.CreateInstance(type, true);
            Host.GiveEmptyValues(c);
            Attach(c);
            if (activeInHierarchy) Host.Activate(c);
            return c;
        }

        public T GetComponent<T>()
        {
            // Destroyed components are skipped at once, while Unity's Object.Destroy leaves a
            // component findable until the end of the frame.
            foreach (Component c in components) if (!c.destroyed && c is T t) return t;
            return default(T);
        }
        public Component GetComponent(Type type)
        {
            foreach (Component c in components) if (!c.destroyed && type.IsInstanceOfType(c)) return c;
            return null;
        }
        public T[] GetComponents<T>()
        {
            List<T> list = new List<T>();
            foreach (Component c in components) if (!c.destroyed && c is T t) list.Add(t);
            return list.ToArray();
        }
        public T[] GetComponentsInChildren<T>(bool includeInactive = false) { return transformField.GetComponentsInChildren<T>(includeInactive); }

        public void SendMessage(string methodName) { SendMessage(methodName, null, true); }
        public void SendMessage(string methodName, object value) { SendMessage(methodName, value, false); }

        void SendMessage(string methodName, object value, bool noArg)
        {
            // Neither the object's activity nor a missing receiver is checked here; Unity skips
            // inactive objects and logs an error when no script has the method.
            foreach (Component c in components.ToArray())
            {
                if (!(c is MonoBehaviour) || c.destroyed) continue;
                MethodInfo m = Host.FindMethod(c.GetType(), methodName, noArg ? 0 : 1);
                if (m == null && !noArg) m = Host.FindMethod(c.GetType(), methodName, 0);
                if (m != null) Host.Invoke(m, c, m.GetParameters().Length == 0 ? null : new[] { value });
            }
        }

        /// <summary>
        /// An active object by name, or by a path from a root such as "Canvas_ui/Root".
        /// </summary>
        public static GameObject Find(string name)
        {
            if (name.Contains("/"))
            {
                string path = name.TrimStart('/');
                int slash = path.IndexOf('/');
                string rootName = slash < 0 ? path : path.Substring(0, slash);
                foreach (GameObject root in Host.Roots())
                {
                    if (root.name != rootName || !root.activeInHierarchy) continue;
                    Transform t = slash < 0 ? root.transform : root.transform.Find(path.Substring(slash + 1));
                    if (t != null && t.gameObject.activeInHierarchy) return t.gameObject;
                }
                return null;
            }
            foreach (GameObject go in Host.AllSceneObjects())
                if (go.name == name && go.activeInHierarchy) return go;
            return null;
        }

    }
}
