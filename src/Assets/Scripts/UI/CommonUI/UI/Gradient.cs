/*
 * Recolors a UI graphic's mesh with a vertical two-color gradient. ModifyMesh pulls the vertex
 * stream and ApplyGradient finds the lowest and highest vertex y. It then blends each vertex from
 * bottomColor at the lowest to topColor at the highest, and the mesh is rebuilt from the recolored
 * stream.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

[AddComponentMenu("UI/Effects/Gradient")]
public class Gradient : BaseMeshEffect {
    
    [SerializeField] private Color32 topColor = Color.white;
    [SerializeField] private Color32 bottomColor = Color.black;

    public override void ModifyMesh(VertexHelper vh)
    {
        if (!IsActive())
        {
            return;
        }

        List<UIVertex> vertexList = new List<UIVertex>();
        vh.GetUIVertexStream(vertexList);

        int count = vertexList.Count;

        ApplyGradient(vertexList, 0, count);

        // The stream holds three vertices per triangle, so the old mesh is cleared and the list is
        // added back as a triangle stream.
        vh.Clear();

        vh.AddUIVertexTriangleStream(vertexList);
    }
    
    private void ApplyGradient(List<UIVertex> vertexList, int start, int end)
    {
        if (vertexList.Count <= 0)
        {
            return;
        }

        float min = vertexList[0].position.y;
        float max = vertexList[0].position.y;

        for (int i = start; i < end; i++)
        {
            float yPos = vertexList[i].position.y;
            if (yPos > max)
            {
                max = yPos;
            }
            else if (yPos < min)
            {
                min = yPos;
            }
        }

        float area = max - min;
        
        for (int i = start; i < end; i++)
        {
            UIVertex vertex = vertexList[i];
            // The blend factor is the vertex's height fraction: with min -50 and max 50, a vertex
            // at y 0 gets 0.5. A flat mesh (area 0) gets bottomColor everywhere.
            vertex.color = Color32.Lerp(bottomColor, topColor, area > 0 ? (vertex.position.y - min) / area : 0);
            vertexList[i] = vertex;
        }
    }
}
