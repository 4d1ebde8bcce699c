using System;
using UnityEngine;

/// <summary>
/// Paint canvas: keeps the painted layer as pixels in renderTexture. The layer is a quad centred
/// on this transform, canvasWidth x canvasHeight pixels at PixelsPerUnit pixels per local unit.
/// Screen points reach it through Camera.main.
/// </summary>
public class RenderTexturePainter : MonoBehaviour
{
    public enum PaintType
    {
        DrawLine,
        DrawColorfulLine,
        Scribble,
    }

    const float PixelsPerUnit = 100f;
    // Diameter in pixels of the round brush used when penTex is null.
    const int RoundBrushSize = 32;
    // Stroke length in pixels for one full turn of the colourful line's hue.
    const float ColorfulHueLength = 300f;

    public PaintType paintType = PaintType.DrawLine;
    public int canvasWidth = 256;
    public int canvasHeight = 256;

    public Texture2D penTex;
    public Color penColor = Color.white;
    public float brushScale = 1f;
    public bool isErase = false;

    /// <summary>
    /// The picture that Scribble strokes reveal.
    /// </summary>
    public Texture2D sourceTexture;

    public Material canvasMat;

    /// <summary>
    /// The painted layer (a Texture2D, so its pixels can be read back).
    /// </summary>
    public Texture2D renderTexture { get; private set; }

    private float _canvasAlpha = 1f;
    public float canvasAlpha
    {
        get { return _canvasAlpha; }
        set
        {
            _canvasAlpha = value;
            if (canvasMat != null)
            {
                Color c = canvasMat.color;
                c.a = value;
                canvasMat.color = c;
            }
        }
    }

    private bool _isDrawing = false;
    private Vector2 _lastPixel;
    private float _strokeLength;

    void Awake()
    {
        CreateCanvas();
    }

    void CreateCanvas()
    {
        if (renderTexture != null)
        {
            return;
        }
        renderTexture = new Texture2D(canvasWidth, canvasHeight);
        if (canvasMat != null)
        {
            canvasMat.mainTexture = renderTexture;
        }
        Fill(Color.clear);
    }

    public void Drawing(Vector3 screenPos)
    {
        CreateCanvas();
        Vector2 pixel = ScreenToPixel(screenPos, Camera.main);
        if (!_isDrawing)
        {
            _isDrawing = true;
            _strokeLength = 0;
            Stamp(pixel);
        }
        else
        {
            // Stamps are spaced a quarter brush apart so a fast drag still leaves a solid line.
            float step = Mathf.Max(1f, BrushSize() * 0.25f);
            float dist = Vector2.Distance(_lastPixel, pixel);
            int count = Mathf.CeilToInt(dist / step);
            for (int i = 1; i <= count; i++)
            {
                _strokeLength += dist / count;
                Stamp(Vector2.Lerp(_lastPixel, pixel, (float)i / count));
            }
        }
        _lastPixel = pixel;
        renderTexture.Apply();
    }

    public void EndDraw()
    {
        _isDrawing = false;
    }

    public void ClearCanvas()
    {
        CreateCanvas();
        _isDrawing = false;
        Fill(Color.clear);
    }

    /// <summary>
    /// Shows the whole source texture, as if every pixel had been scribbled.
    /// </summary>
    public void ShowScribbleComplete()
    {
        CreateCanvas();
        for (int y = 0; y < canvasHeight; y++)
        {
            for (int x = 0; x < canvasWidth; x++)
            {
                renderTexture.SetPixel(x, y, SourcePixel(x, y));
            }
        }
        renderTexture.Apply();
    }

    /// <summary>
    /// Stamps texture once, centred on screenPos, scale canvas pixels per texture pixel, tinted by
    /// material's colour. onDrawn runs once the stamp is in the canvas.
    /// </summary>
    public void ClickDraw(Vector3 screenPos, Camera camera, Texture2D texture, float scale, Material material, Action onDrawn)
    {
        CreateCanvas();
        Color tint = material != null ? material.color : Color.white;
        Vector2 center = ScreenToPixel(screenPos, camera);
        int w = Mathf.RoundToInt(texture.width * scale);
        int h = Mathf.RoundToInt(texture.height * scale);
        int x0 = Mathf.RoundToInt(center.x - w * 0.5f);
        int y0 = Mathf.RoundToInt(center.y - h * 0.5f);
        for (int y = Mathf.Max(0, y0); y < Mathf.Min(canvasHeight, y0 + h); y++)
        {
            for (int x = Mathf.Max(0, x0); x < Mathf.Min(canvasWidth, x0 + w); x++)
            {
                Color src = texture.GetPixel((x - x0) * texture.width / w, (y - y0) * texture.height / h) * tint;
                renderTexture.SetPixel(x, y, Over(renderTexture.GetPixel(x, y), src));
            }
        }
        renderTexture.Apply();
        if (onDrawn != null)
        {
            onDrawn();
        }
    }

    Vector2 ScreenToPixel(Vector3 screenPos, Camera camera)
    {
        Vector3 local = transform.InverseTransformPoint(camera.ScreenToWorldPoint(screenPos));
        return new Vector2(local.x * PixelsPerUnit + canvasWidth * 0.5f, local.y * PixelsPerUnit + canvasHeight * 0.5f);
    }

    float BrushSize()
    {
        return (penTex != null ? penTex.width : RoundBrushSize) * brushScale;
    }

    /// <summary>
    /// Puts one brush print centred on pixel, by the current mode.
    /// </summary>
    void Stamp(Vector2 pixel)
    {
        int w = Mathf.Max(1, Mathf.RoundToInt((penTex != null ? penTex.width : RoundBrushSize) * brushScale));
        int h = Mathf.Max(1, Mathf.RoundToInt((penTex != null ? penTex.height : RoundBrushSize) * brushScale));
        int x0 = Mathf.RoundToInt(pixel.x - w * 0.5f);
        int y0 = Mathf.RoundToInt(pixel.y - h * 0.5f);
        Color lineColor = paintType == PaintType.DrawColorfulLine
            ? Hue(_strokeLength / ColorfulHueLength % 1f)
            : penColor;

        for (int y = Mathf.Max(0, y0); y < Mathf.Min(canvasHeight, y0 + h); y++)
        {
            for (int x = Mathf.Max(0, x0); x < Mathf.Min(canvasWidth, x0 + w); x++)
            {
                Color pen = PenPixel(x - x0, y - y0, w, h);
                if (pen.a <= 0)
                {
                    continue;
                }
                Color dst = renderTexture.GetPixel(x, y);
                if (isErase)
                {
                    dst.a *= 1 - pen.a;
                    renderTexture.SetPixel(x, y, dst);
                }
                else if (paintType == PaintType.Scribble)
                {
                    // Moves towards the source pixel, so scribbling never goes past the picture.
                    Color src = SourcePixel(x, y);
                    if (dst.a <= 0)
                    {
                        dst = new Color(src.r, src.g, src.b, 0);
                    }
                    renderTexture.SetPixel(x, y, Color.Lerp(dst, src, pen.a));
                }
                else
                {
                    renderTexture.SetPixel(x, y, Over(dst, pen * lineColor));
                }
            }
        }
    }

    /// <summary>
    /// The brush at (x, y) of a w x h print: the pen texture, or a solid white disc without one.
    /// </summary>
    Color PenPixel(int x, int y, int w, int h)
    {
        if (penTex != null)
        {
            return penTex.GetPixel(x * penTex.width / w, y * penTex.height / h);
        }
        float dx = (x + 0.5f) / w - 0.5f;
        float dy = (y + 0.5f) / h - 0.5f;
        return dx * dx + dy * dy <= 0.25f ? Color.white : Color.clear;
    }

    Color SourcePixel(int x, int y)
    {
        if (sourceTexture == null)
        {
            return penColor;
        }
        return sourceTexture.GetPixel(x * sourceTexture.width / canvasWidth, y * sourceTexture.height / canvasHeight);
    }

    /// <summary>
    /// Full-saturation colour of hue h (0..1) on the colour wheel.
    /// </summary>
    static Color Hue(float h)
    {
        float r = Mathf.Clamp01(Mathf.Abs(h * 6 - 3) - 1);
        float g = Mathf.Clamp01(2 - Mathf.Abs(h * 6 - 2));
        float b = Mathf.Clamp01(2 - Mathf.Abs(h * 6 - 4));
        return new Color(r, g, b, 1);
    }

    /// <summary>
    /// src laid over dst by src's alpha.
    /// </summary>
    static Color Over(Color dst, Color src)
    {
        float a = src.a + dst.a * (1 - src.a);
        if (a <= 0)
        {
            return Color.clear;
        }
        Color c = (src * src.a + dst * (dst.a * (1 - src.a))) / a;
        c.a = a;
        return c;
    }

    void Fill(Color color)
    {
        for (int y = 0; y < canvasHeight; y++)
        {
            for (int x = 0; x < canvasWidth; x++)
            {
                renderTexture.SetPixel(x, y, color);
            }
        }
        renderTexture.Apply();
    }
}
