using UnityEngine;
using DG.Tweening;

/// <summary>
/// Tool tray: hideTools slides it hideOffset away from where the scene placed it, popTools slides
/// it back. It stays active while hidden, so the tools under it can still be found.
/// </summary>
public class ToolsPlate : MonoBehaviour
{
    public Vector3 hideOffset = new Vector3(0, -400, 0);
    public float moveDuring = 0.4f;

    private Vector3 m_showPos;
    private Tweener m_tween;

    void Start()
    {
        m_showPos = transform.localPosition;
    }

    public void popTools()
    {
        moveTo(m_showPos, 0).SetEase(Ease.OutBack);
    }

    public void hideTools(float delay = 0)
    {
        moveTo(m_showPos + hideOffset, delay).SetEase(Ease.InBack);
    }

    Tweener moveTo(Vector3 pos, float delay)
    {
        if (m_tween != null)
        {
            m_tween.Kill();
        }
        m_tween = transform.DOLocalMove(pos, moveDuring).SetDelay(delay);
        return m_tween;
    }
}
