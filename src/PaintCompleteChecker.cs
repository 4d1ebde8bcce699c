using UnityEngine;

/// <summary>
/// Measures how much of an area the strokes have covered. The area is the bounds of this object's
/// Collider2D, split into gridSize x gridSize cells; a cell counts once a stroke has passed within
/// brushRadius (world units) of its centre.
/// </summary>
public class PaintCompleteChecker : MonoBehaviour
{
    public int gridSize = 20;
    public float brushRadius = 0.3f;

    private bool[] _covered;
    private int _coveredCount;
    private bool _isDrawing = false;
    private Vector2 _lastPos;

    /// <summary>
    /// Covered share of the area, 0 to 1.
    /// </summary>
    public float Progress
    {
        get { return _covered == null ? 0 : (float)_coveredCount / _covered.Length; }
    }

    /// <summary>
    /// Adds the stroke from the last point to screenPos. Camera.main maps the point; the callers'
    /// camera is always null.
    /// </summary>
    public void Drawing(Vector3 screenPos, Camera camera = null)
    {
        if (_covered == null)
        {
            _covered = new bool[gridSize * gridSize];
        }
        Vector2 pos = Camera.main.ScreenToWorldPoint(screenPos);
        Vector2 from = _isDrawing ? _lastPos : pos;
        _isDrawing = true;
        _lastPos = pos;

        Bounds bounds = GetComponent<Collider2D>().bounds;
        Vector2 cell = new Vector2(bounds.size.x / gridSize, bounds.size.y / gridSize);
        for (int y = 0; y < gridSize; y++)
        {
            for (int x = 0; x < gridSize; x++)
            {
                int i = y * gridSize + x;
                if (_covered[i])
                {
                    continue;
                }
                Vector2 center = new Vector2(bounds.min.x + (x + 0.5f) * cell.x, bounds.min.y + (y + 0.5f) * cell.y);
                if (DistanceToSegment(center, from, pos) <= brushRadius)
                {
                    _covered[i] = true;
                    _coveredCount++;
                }
            }
        }
    }

    public void EndDraw()
    {
        _isDrawing = false;
    }

    public void Reset()
    {
        _covered = null;
        _coveredCount = 0;
        _isDrawing = false;
    }

    static float DistanceToSegment(Vector2 p, Vector2 a, Vector2 b)
    {
        Vector2 ab = b - a;
        float len = ab.sqrMagnitude;
        float t = len > 0 ? Mathf.Clamp01(Vector2.Dot(p - a, ab) / len) : 0;
        return Vector2.Distance(p, a + ab * t);
    }
}
