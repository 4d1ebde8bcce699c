using UnityEngine;
using UnityEngine.EventSystems;

/// <summary>
/// Eraser: while dragged it erases the painters under the trigger point (or the drag target when
/// there is none).
/// </summary>
public class ScribbleCleanTool : BaseTool
{
    public RenderTexturePainter[] painterCanvas;

    protected override void OnDragToolBegin(UGUIDrag drag, PointerEventData eventData)
    {
        base.OnDragToolBegin(drag, eventData);
        foreach (RenderTexturePainter painter in painterCanvas)
        {
            painter.isErase = true;
        }
    }

    protected override void OnDragTool(UGUIDrag drag, PointerEventData eventData)
    {
        base.OnDragTool(drag, eventData);
        Transform pos = drag.triggerPos != null ? drag.triggerPos : drag.dragTarget;
        Vector3 screenPos = Camera.main.WorldToScreenPoint(pos.position);
        foreach (RenderTexturePainter painter in painterCanvas)
        {
            painter.Drawing(screenPos);
        }
    }

    protected override void OnDragToolEnd(UGUIDrag drag, PointerEventData eventData)
    {
        base.OnDragToolEnd(drag, eventData);
        foreach (RenderTexturePainter painter in painterCanvas)
        {
            painter.EndDraw();
        }
    }
}
