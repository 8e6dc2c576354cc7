/*
 * Recolors a Text's mesh so that each glyph shades from colorTop to colorBottom. It expands the
 * mesh into a triangle stream, sets the colors per six-vertex quad, and rebuilds the mesh from the
 * stream.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

[RequireComponent(typeof(Text))]
public class TextVerticalGradientTwoColor : BaseMeshEffect
{
    public Color colorTop = Color.red;
    public Color colorBottom = Color.green;

    protected TextVerticalGradientTwoColor()
    {
    }

    /// <summary>
    /// UIVertex is a struct, so the changed copy must be written back into the list.
    /// </summary>
    private static void setColor(List<UIVertex> verts, int index, Color32 c)
    {
        UIVertex vt = verts[index];
        vt.color = c;
        verts[index] = vt;
    }

    private void ModifyVertices(List<UIVertex> verts)
    {
        // Each glyph quad is six consecutive vertices forming two triangles; positions 0, 1 and 5
        // take colorTop and 2, 3 and 4 take colorBottom.
        for (int i = 0; i < verts.Count; i += 6)
        {
            setColor(verts, i, colorTop);
            setColor(verts, i + 1, colorTop);
            setColor(verts, i + 2, colorBottom);
            setColor(verts, i + 3, colorBottom);
            setColor(verts, i + 4, colorBottom);
            setColor(verts, i + 5, colorTop);
        }
    }

    public override void ModifyMesh(VertexHelper vh)
    {
        if (!IsActive())
        {
            return;
        }

        List<UIVertex> vertList = new List<UIVertex>(vh.currentVertCount);
        vh.GetUIVertexStream(vertList);
        ModifyVertices(vertList);
        vh.Clear();
        vh.AddUIVertexTriangleStream(vertList);
    }
}
