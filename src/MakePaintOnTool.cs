/*
 * Paints on a canvas while a PaintCompleteChecker measures coverage from the drag position. Each
 * drag move feeds the checker and updates the bar. When progress reaches 0.97 a flag is set, but
 * the tool completes only when that drag ends. It then locks drag and touch, returns the dragged
 * object and fires the paint event.
 */
using UnityEngine;
using UnityEngine.Events;

public class MakePaintOnTool : MakeupTool1
{
    /// <summary>
    /// Takes the screen position of each drag step and reports Progress from 0 to 1.
    /// </summary>
    public PaintCompleteChecker _checkers;
    /// <summary>
    /// Set during a drag once coverage reaches 97 percent, then read and cleared when the drag
    /// ends.
    /// </summary>
    private bool finishflag = false;

    private ProgressBar _proBar;

    public string _2ndtoolname;
    public string _2ndProfabname;

    public Transform colliders;
    /// <summary>
    /// When false, a finished drag still locks the tool and fires the event, but skips finishTool.
    /// </summary>
    public bool _isShouldFinish = true;
    [SerializeField]
    private UnityEvent _paintOnceFinish = new UnityEvent();

    public UnityEvent onPaintOnceFinishEvt
    {
        get { return _paintOnceFinish; }
    }


    protected override void Start()
    {
        base.Start();
        _proBar = ProgressBar.AddBarToScene();
    }

    protected override void OnDragToolBegin(UGUIDrag drag, UnityEngine.EventSystems.PointerEventData eventData)
    {
        base.OnDragToolBegin(drag, eventData);

        // The indicator goes only on the first painter canvas, and only if it has a collider.
        Collider2D col = painterCanvas[0].GetComponent<Collider2D>();

        if (col)
        {
            showIndicator(col);
        }

        if (_proBar != null)
        {
            _proBar.showProgress();
        }
    }

    protected override void OnDragTool(UGUIDrag drag, UnityEngine.EventSystems.PointerEventData eventData)
    {
        base.OnDragTool(drag, eventData);
        // Uses triggerPos when set, otherwise the drag target, converted to screen space with the
        // main camera.
        Transform dragPos = drag.triggerPos != null ? drag.triggerPos : drag.dragTarget;
        _checkers.Drawing(Camera.main.WorldToScreenPoint(dragPos.position));

        if (!finishflag)
        {
            if (_checkers.Progress >= 0.97f)
            {
                print("-=============" + _checkers.Progress);
                finishflag = true;
            }
        }

        if (_proBar != null)
        {
            _proBar.SetPersent(_checkers.Progress * 100);
        }
    }

    protected override void OnDragToolEnd(UGUIDrag drag, UnityEngine.EventSystems.PointerEventData eventData)
    {
        base.OnDragToolEnd(drag, eventData);
        _checkers.EndDraw();
        removeIndicators();
        // An unfinished drag hides the bar at once. A finished one hides it after 0.5.
        if (!finishflag)
        {
            if (_proBar != null)
                _proBar.hideProgress(0);
        }
        if (finishflag)
        {
            finishflag = false;
            if (_isShouldFinish)
            {
                finishTool();
            }
            SetDragEnable(false);
            SetTouchEnable(false);
            m_drag.BackPosition();

            _paintOnceFinish.Invoke();

            if (_proBar != null)
            {
                _proBar.hideProgress(0.5f);

            }
        }

    }

    /// <summary>
    /// Skips colliders that are disabled or whose own object is inactive.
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
