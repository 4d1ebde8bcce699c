/*
 * Draws strokes on a RenderTexturePainter while the tool is dragged. Drag begin sets up the brush
 * mode, color, scale and texture. Each drag step feeds the screen position of the trigger point to
 * Drawing, and drag end calls EndDraw to close the stroke.
 */
using UnityEngine;
using UnityEngine.EventSystems;

public class LinePaintTool : BaseTool
{
    public RenderTexturePainter painterCanvas;

    public Color PenColor;
    public Texture2D _penTex;
    public bool isColorful;

    public float _penScale = 1.0F;
    protected override void Start()
    {
        base.Start();
    }
    protected override void OnDragToolBegin(UGUIDrag drag, PointerEventData eventData)
    {
        base.OnDragToolBegin(drag, eventData);


        if (isColorful)
        {
            // Colorful mode skips ChangeColor, so PenColor is pushed to the canvas only in plain
            // line mode.
            painterCanvas.paintType = RenderTexturePainter.PaintType.DrawColorfulLine;
        }
        else
        {
            painterCanvas.paintType = RenderTexturePainter.PaintType.DrawLine;
            ChangeColor(PenColor);
        }
        painterCanvas.brushScale = _penScale;
        painterCanvas.penTex = _penTex;
        // isErase is reset each time, so a stroke never inherits an erase setting left on the
        // shared canvas.
        painterCanvas.isErase = false;

        // The start event fires after the canvas is set up, so listeners see the new settings.
        m_OnToolStart.Invoke();
    }

    protected override void OnDragTool(UGUIDrag drag, PointerEventData eventData)
    {
        base.OnDragTool(drag, eventData);
        Transform pos = m_drag.triggerPos!=null?m_drag.triggerPos: m_drag.dragTarget;//容器为null，容器替代品
        // The world position is turned into screen space through Camera.main before drawing.
        painterCanvas.Drawing(Camera.main.WorldToScreenPoint(pos.position));
    }

    protected override void OnDragToolEnd(UGUIDrag drag, PointerEventData eventData)
    {
        base.OnDragToolEnd(drag, eventData);
        painterCanvas.EndDraw();
    }

    /// <summary>
    /// Can be called mid-stroke; it updates both the stored color and the canvas pen color.
    /// </summary>
    public void ChangeColor(Color color)
    {        
        PenColor = color;
        painterCanvas.penColor = PenColor;
    }
}
