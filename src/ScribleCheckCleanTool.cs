/*
 * Adds completion tracking to the scribble cleaning tool. Each drag step feeds the tool's screen
 * position to _checkers and shows its Progress on a bar. Reaching 0.97 only sets finishflag; the
 * tool finishes, locks and returns when that drag ends, and otherwise the bar is hidden.
 */
using System;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.Events;
using DG.Tweening;
public class ScribleCheckCleanTool : ScribbleCleanTool
{
    public PaintCompleteChecker _checkers;
    /// <summary>
    /// Never cleared in this class, so finishing happens at the end of the drag in which Progress
    /// first reached 0.97.
    /// </summary>
    private bool finishflag = false; 

    [SerializeField]
    private UnityEvent _onAllFinishEvent = new UnityEvent();
    public UnityEvent onAllFinishEvent { get { return _onAllFinishEvent; } }


    private ProgressBar _proBar;
    // Use this for initialization
    protected override void Start()
    {
        base.Start();
        _proBar = ProgressBar.AddBarToScene();
    }
   
    protected override void OnDragToolBegin(UGUIDrag drag, PointerEventData eventData)
    {
        base.OnDragToolBegin(drag, eventData);
        if (_proBar != null) _proBar.showProgress();

        // Points the indicator at the first painter canvas's collider, if it has one.
        Collider2D colli = painterCanvas[0].GetComponent<Collider2D>();
        if (colli)
            showIndicator(colli);
    }

    protected override void OnDragTool(UGUIDrag drag, PointerEventData eventData)
    {
        base.OnDragTool(drag, eventData);
        // Uses the drag's trigger point when it is set, and the dragged target otherwise.
        Transform drawPos = drag.triggerPos != null ? drag.triggerPos : drag.dragTarget;
        _checkers.Drawing(Camera.main.WorldToScreenPoint(drawPos.position), null);

        if ( !finishflag && _checkers.Progress >= 0.97f )
        {
            print("-============="+_checkers.Progress);
            finishflag = true;
        }

        // Progress is treated as a 0–1 fraction, so 0.97 appears as 97.
        if (_proBar != null) _proBar.SetPersent(_checkers.Progress * 100);
    }

    protected override void OnDragToolEnd(UGUIDrag drag, PointerEventData eventData)
    {
        base.OnDragToolEnd(drag, eventData);
        _checkers.EndDraw();
        removeIndicators();

        if (!finishflag)
        {
            if (_proBar != null) _proBar.hideProgress(0);
        }

        if (finishflag)
        {
            finishTool();
            SetDragEnable(false);
            SetTouchEnable(false);

            m_drag.BackPosition();

            _onAllFinishEvent.Invoke();
            if (_proBar != null) _proBar.hideProgress(0.5f);
        }
    }


    /// <summary>
    /// Shows an indicator at the collider's bounds centre only when the collider is enabled and its
    /// object is active.
    /// </summary>
    public void showIndicator(Collider2D col)
    {
        if (col.enabled && col.gameObject.activeSelf)
        {
            Indicators.Instance.showIndicator(col.bounds.center, col.gameObject.name, ToolTips.Direction.FACE_DEFAULT, null);
        }
    }

    public void removeIndicators()
    {
        Indicators.Instance.removeIndicators();
    }
}
