using UnityEngine.EventSystems;

/// <summary>
/// Eraser: drags like the makeup brush, but erases the painters under the trigger point (or the
/// drag target when there is none).
/// </summary>
public class ScribbleCleanTool : MakeupTool1
{
    protected override void OnDragToolBegin(UGUIDrag drag, PointerEventData eventData)
    {
        base.OnDragToolBegin(drag, eventData);
        foreach (RenderTexturePainter painter in painterCanvas)
        {
            painter.isErase = true;
        }
    }
}
