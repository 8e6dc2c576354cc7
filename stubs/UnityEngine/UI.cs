// Stand-in for UnityEngine.UI: Graphic, Image, Text and the mesh effect hooks. Nothing is drawn:
// a graphic keeps its vertices, rebuilt with its mesh effects when its content changes.
using System.Collections.Generic;

namespace UnityEngine
{
    public struct UIVertex
    {
        public Vector3 position;
        public Color32 color;
    }
}

namespace UnityEngine.UI
{
    public class VertexHelper
    {
        readonly List<UIVertex> vertices = new List<UIVertex>();
        readonly List<int> indices = new List<int>();
        public int currentVertCount { get { return vertices.Count; } }
        public void Clear() { vertices.Clear(); indices.Clear(); }
        public void AddVert(UIVertex v) { vertices.Add(v); }
        public void AddTriangle(int a, int b, int c) { indices.Add(a); indices.Add(b); indices.Add(c); }
        /// <summary>The mesh as a triangle stream: three vertices a triangle.</summary>
        public void GetUIVertexStream(List<UIVertex> stream)
        {
            stream.Clear();
            foreach (int i in indices) stream.Add(vertices[i]);
        }
        public void AddUIVertexTriangleStream(List<UIVertex> stream)
        {
            foreach (UIVertex v in stream) { indices.Add(vertices.Count); vertices.Add(v); }
        }
    }

    public abstract class BaseMeshEffect : MonoBehaviour
    {
        public Graphic graphic { get { return GetComponent<Graphic>(); } }
        public virtual bool IsActive() { return isActiveAndEnabled; }
        public abstract void ModifyMesh(VertexHelper vh);
    }

    public class Graphic : MonoBehaviour
    {
        [SerializeField] Color colorField = Color.white;
        public bool raycastTarget = true;
        /// <summary>The triangle stream of the last mesh rebuild.</summary>
        public readonly List<UIVertex> mesh = new List<UIVertex>();

        public virtual Color color { get { return colorField; } set { colorField = value; SetVerticesDirty(); } }

        /// <summary>Rebuilds the mesh at once and hands it to the mesh effects beside this graphic.</summary>
        public virtual void SetVerticesDirty()
        {
            if (gameObject == null) return;
            VertexHelper vh = new VertexHelper();
            OnPopulateMesh(vh);
            foreach (BaseMeshEffect effect in GetComponents<BaseMeshEffect>()) effect.ModifyMesh(vh);
            vh.GetUIVertexStream(mesh);
        }
        protected virtual void OnPopulateMesh(VertexHelper vh) { AddQuad(vh, new Rect(-50, -50, 100, 100)); }

        protected void AddQuad(VertexHelper vh, Rect r)
        {
            int start = vh.currentVertCount;
            // Top left, top right, bottom right, bottom left, as Unity lays a quad.
            Vector3[] corners = { new Vector3(r.x, r.y + r.height), new Vector3(r.x + r.width, r.y + r.height), new Vector3(r.x + r.width, r.y), new Vector3(r.x, r.y) };
            foreach (Vector3 p in corners) vh.AddVert(new UIVertex { position = p, color = colorField });
            vh.AddTriangle(start, start + 1, start + 2);
            vh.AddTriangle(start + 2, start + 3, start);
        }
        void OnEnable() { SetVerticesDirty(); }
    }

    public class Image : Graphic
    {
        [SerializeField] Sprite spriteField;
        public float alphaHitTestMinimumThreshold;
        public Sprite sprite { get { return spriteField; } set { spriteField = value; SetVerticesDirty(); } }
        public void SetNativeSize() { }
    }

    /// <summary>One quad a visible character, left to right.</summary>
    public class Text : Graphic
    {
        [SerializeField] string textField = "";
        const int fontSize = 14;
        public virtual string text { get { return textField; } set { textField = value ?? ""; SetVerticesDirty(); } }
        protected override void OnPopulateMesh(VertexHelper vh)
        {
            for (int i = 0; i < textField.Length; i++)
                if (!char.IsWhiteSpace(textField[i])) AddQuad(vh, new Rect(i * fontSize, 0, fontSize, fontSize));
        }
    }
}
