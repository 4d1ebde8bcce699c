using UnityEngine;
using UnityEngine.Events;
using UnityEngine.EventSystems;
using System.Collections.Generic;
using DG.Tweening;

/// <summary>
/// Takes the bubbles another tool made and pops each one the trigger point passes within
/// removeDistance of; when none is left it finishes, returns home and raises onComplete.
/// </summary>
public class BubbleRemoveTool : CollisionTriggerTool
{
    [Space]
    [Header("BubbleRemove Tool")]
    public List<Transform> _bubble;

    public float removeDistance = 0.5f;

    // Wired with this tool as its argument, like the other tools' events.
    [SerializeField]
    protected UnityEvent m_onComplete = new UnityEvent();
    public UnityEvent onComplete
    {
        get { return m_onComplete; }
    }

    protected override void OnDragTool(UGUIDrag drag, PointerEventData eventData)
    {
        base.OnDragTool(drag, eventData);
        Vector2 pos = (drag.triggerPos != null ? drag.triggerPos : drag.dragTarget).position;
        bool removed = false;
        for (int i = _bubble.Count - 1; i >= 0; i--)
        {
            Transform bubble = _bubble[i];
            // Bubbles destroyed elsewhere just leave the list.
            if (bubble == null)
            {
                _bubble.RemoveAt(i);
                removed = true;
            }
            else if (Vector2.Distance(bubble.position, pos) <= removeDistance)
            {
                _bubble.RemoveAt(i);
                removed = true;
                bubble.DOScale(Vector3.zero, 0.2f).OnComplete(() => { Destroy(bubble.gameObject); });
            }
        }

        // Only a removal finishes, so an empty list before the bubbles are handed over does not.
        if (removed && _bubble.Count == 0)
        {
            finish();
        }
    }

    private void finish()
    {
        finishTool();
        removeIndicators();
        SetDragEnable(false);
        SetTouchEnable(false);
        m_drag.BackPosition();
        m_onComplete.Invoke();
    }
}
