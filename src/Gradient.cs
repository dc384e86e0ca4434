/*
 * Tints a UI graphic with a vertical gradient. The vertices are first scanned for their lowest and
 * highest y. Each vertex color is then interpolated between bottomColor and topColor by the
 * vertex's height relative to that range.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

[AddComponentMenu("UI/Effects/Gradient")]
public class Gradient : BaseVertexEffect
{
    [SerializeField]
    private Color32 topColor=Color.white;
    [SerializeField]
    private Color32 bottomColor = Color.black;
    public override void ModifyVertices(List<UIVertex> vertexList)
    {
        if (!IsActive())
        {
            return;
        }

        int count = vertexList.Count;

        if (count > 0)
        {
            float bottomY, topY;
            bottomY = vertexList[0].position.y;
            topY = vertexList[0].position.y;

            // The first vertex seeds both bounds, so else-if is enough: a y above topY cannot also
            // be below bottomY.
            for (int i = 1; i < count; i++)
            {
                float y = vertexList[i].position.y;
                if (y > topY)
                {
                    topY = y;
                }
                else if (y < bottomY)
                {
                    bottomY = y;
                }
            }

            // When all vertices share one y this is zero, and every vertex takes bottomColor.
            float uiElementHeight = topY - bottomY;

            for (int i = 0; i < count; i++)
            {
                UIVertex uiVertex = vertexList[i];

                // E.g. with bottomY 0 and topY 100, a vertex at y 25 gets t = 0.25, a quarter of
                // the way from bottomColor to topColor.
                uiVertex.color = Color32.Lerp(bottomColor, topColor, uiElementHeight > 0 ? (uiVertex.position.y-bottomY) / uiElementHeight : 0);//用当前单个值渲染颜色

                    vertexList[i] = uiVertex;//新处理上颜色后的数组

            }
        }
    }
}
