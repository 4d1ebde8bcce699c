using UnityEngine;
using UnityEngine.EventSystems;

/// <summary>
/// Scribble brush for one painter: while dragged it scribbles the painter's source picture in
/// under the trigger point (or the drag target when there is none).
/// </summary>
public class ScribbleTool : BaseTool
{
    public RenderTexturePainter painterCanvas;

    protected override void OnDragToolBegin(UGUIDrag drag, PointerEventData eventData)
    {
        base.OnDragToolBegin(drag, eventData);
        painterCanvas.paintType = RenderTexturePainter.PaintType.Scribble;
        painterCanvas.isErase = false;
    }

    protected override void OnDragTool(UGUIDrag drag, PointerEventData eventData)
    {
        base.OnDragTool(drag, eventData);
        Transform pos = drag.triggerPos != null ? drag.triggerPos : drag.dragTarget;
        painterCanvas.Drawing(Camera.main.WorldToScreenPoint(pos.position));
    }

    protected override void OnDragToolEnd(UGUIDrag drag, PointerEventData eventData)
    {
        base.OnDragToolEnd(drag, eventData);
        painterCanvas.EndDraw();
    }
}
