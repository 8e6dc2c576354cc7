// Stand-in for UnityEngine.Transform and RectTransform: the hierarchy, Find by path, sibling order,
// and local and world position, rotation and scale.
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
    /// <summary>
    /// Keeps a parent link and child list on each transform and gets world position, rotation and
    /// scale by walking up the parents and composing each level's local values.
    /// </summary>
    public class Transform : Component, IEnumerable
    {
        internal Transform parentField;
        internal readonly List<Transform> children = new List<Transform>();
        public Vector3 localPosition { get; set; }
        public Quaternion localRotation { get; set; } = Quaternion.identity;
        public Vector3 localScale { get; set; } = Vector3.one;

        public Transform parent { get { return parentField; } set { SetParent(value, true); } }
        public Transform root { get { Transform t = this; while (t.parentField != null) t = t.parentField; return t; } }
        public int childCount { get { return children.Count; } }
        public Transform GetChild(int index) { return children[index]; }
        public IEnumerator GetEnumerator() { return children.ToArray().GetEnumerator(); }

        public void SetParent(Transform p) { SetParent(p, true); }
        public void SetParent(Transform p, bool worldPositionStays)
        {
            if (p == parentField) return;
            Vector3 pos = position; Quaternion rot = rotation; Vector3 scale = lossyScale;
            bool was = gameObject.activeInHierarchy;
            if (parentField != null) parentField.children.Remove(this); else Host.RemoveRoot(gameObject);
            parentField = p;
            if (p != null) { p.children.Add(this); gameObject.isAsset = p.gameObject.isAsset; }
            else Host.AddRoot(gameObject);
            if (worldPositionStays)
            {
                position = pos; rotation = rot;
                Vector3 ps = p == null ? Vector3.one : p.lossyScale;
                localScale = new Vector3(Div(scale.x, ps.x), Div(scale.y, ps.y), Div(scale.z, ps.z));
            }
            Host.ActivationChanged(gameObject, was);
        }
        static float Div(float a, float b) { return b == 0 ? a : a / b; }

        public Transform Find(string path)
        {
            Transform t = this;
            foreach (string part in path.Split('/'))
            {
                Transform found = null;
                foreach (Transform c in t.children)
                    if (!c.destroyed && c.gameObject.name == part) { found = c; break; }
                if (found == null) return null;
                t = found;
            }
            return t;
        }

        /// <summary>
        /// A root gives 0 in this stub, unlike Unity, which gives a root object its index among the
        /// scene's root objects.
        /// </summary>
        public int GetSiblingIndex() { return parentField == null ? 0 : parentField.children.IndexOf(this); }

        public Vector3 TransformPoint(Vector3 p)
        {
            Vector3 local = localPosition + localRotation * Vector3.Scale(localScale, p);
            return parentField == null ? local : parentField.TransformPoint(local);
        }
        public Vector3 InverseTransformPoint(Vector3 p)
        {
            Vector3 q = parentField == null ? p : parentField.InverseTransformPoint(p);
            q = Quaternion.Inverse(localRotation) * (q - localPosition);
            return new Vector3(Div(q.x, localScale.x), Div(q.y, localScale.y), Div(q.z, localScale.z));
        }

        public Vector3 position
        {
            get { return parentField == null ? localPosition : parentField.TransformPoint(localPosition); }
            set { localPosition = parentField == null ? value : parentField.InverseTransformPoint(value); }
        }
        public Quaternion rotation
        {
            get { return parentField == null ? localRotation : parentField.rotation * localRotation; }
            set { localRotation = parentField == null ? value : Quaternion.Inverse(parentField.rotation) * value; }
        }
        public Vector3 eulerAngles { get { return rotation.eulerAngles; } set { rotation = Quaternion.Euler(value); } }
        public Vector3 localEulerAngles { get { return localRotation.eulerAngles; } set { localRotation = Quaternion.Euler(value); } }
        public Vector3 lossyScale
        {
            get { return parentField == null ? localScale : Vector3.Scale(parentField.lossyScale, localScale); }
        }


        public new T[] GetComponentsInChildren<T>(bool includeInactive = false)
        {
            List<T> list = new List<T>();
            Collect(this, includeInactive, list);
            return list.ToArray();
        }
        static void Collect<T>(Transform t, bool includeInactive, List<T> list)
        {
            if (t.destroyed || (!includeInactive && !t.gameObject.activeInHierarchy)) return;
            foreach (Component c in t.gameObject.components) if (!c.destroyed && c is T x) list.Add(x);
            foreach (Transform child in t.children.ToArray()) Collect(child, includeInactive, list);
        }
    }

    public class RectTransform : Transform
    {
        /// <summary>
        /// Maps straight to local x and y here, unlike Unity, where anchoredPosition is measured
        /// from the anchor reference point.
        /// </summary>
        public Vector2 anchoredPosition
        {
            get { return new Vector2(localPosition.x, localPosition.y); }
            set
            {
                // A root canvas's rect is driven by its Canvas.
                if (parentField == null && gameObject.GetComponent<Canvas>() != null) return;
                localPosition = new Vector3(value.x, value.y, localPosition.z);
            }
        }
    }
}
