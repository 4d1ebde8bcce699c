using UnityEngine;
using DG.Tweening;

/// <summary>
/// Marker shown on a tool's target while the tool is dragged. Its GameObject takes the target's
/// name, so Indicators.removeIndicator(name) finds it.
/// </summary>
public class ToolTips : MonoBehaviour
{
    public enum Direction
    {
        FACE_DEFAULT,
    }

    public void showIndicator(Vector3 pos, string name)
    {
        showIndicator(pos, Direction.FACE_DEFAULT, name);
    }

    public void showIndicator(Vector3 pos, Direction dir, string name)
    {
        gameObject.name = name;
        transform.position = pos;
        // Pulses until Indicators destroys it.
        transform.DOScale(transform.localScale * 1.2f, 0.5f).SetLoops(-1, LoopType.Yoyo);
    }
}
