/*
 * Paints on a single painterCanvas while a completion checker tracks coverage. Drag moves feed the
 * checker, and 97 percent coverage sets a flag. The drag end that follows completes the tool and
 * fires the paint event. _isShowProgress decides whether the bar is shown and hidden.
 */
using UnityEngine;
using UnityEngine.Events;

public class PaintOnCheckTool : ScribbleTool
{
	public PaintCompleteChecker _checkers;
	private bool finishflag = false;

	private ProgressBar _proBar;

	/// <summary>
	/// Gates only showing and hiding the bar. OnDragTool sets its percent regardless.
	/// </summary>
	public bool _isShowProgress = true;

	[SerializeField]
	private UnityEvent _paintFinish = new UnityEvent();
	
 public UnityEvent onPaintFinishEvt
	{
		get { return _paintFinish; }
	}


	protected override void Start ()
	{
		base.Start ();
		_proBar = ProgressBar.AddBarToScene();
    }

    protected override void OnDragToolBegin(UGUIDrag drag, UnityEngine.EventSystems.PointerEventData eventData)
    {
        base.OnDragToolBegin(drag, eventData);

        Collider2D col = painterCanvas.GetComponent<Collider2D>();

        if (col){
            showIndicator(col);
        }

		if (_proBar != null&&_isShowProgress)
        {
            _proBar.showProgress();
        }
    }
    
    protected override void OnDragTool (UGUIDrag drag, UnityEngine.EventSystems.PointerEventData eventData)
	{
		base.OnDragTool (drag, eventData);
        Transform dragPos = drag.triggerPos != null ? drag.triggerPos : drag.dragTarget;
        // The point comes from triggerPos when present, else from the drag target, in the main
        // camera's screen coordinates.
        _checkers.Drawing(Camera.main.WorldToScreenPoint(dragPos.position));
	

		if(!finishflag){
			if(_checkers.Progress>=0.97f){
				print("-============="+_checkers.Progress);
				finishflag = true;
			}
		}

		if (_proBar != null)
		{
			_proBar.SetPersent(_checkers.Progress * 100);
		}
	}

	protected override void OnDragToolEnd (UGUIDrag drag, UnityEngine.EventSystems.PointerEventData eventData)
	{
		base.OnDragToolEnd (drag, eventData);
		_checkers.EndDraw ();
        removeIndicators();
        if (!finishflag)
        {
			if (_proBar != null && _isShowProgress)
                _proBar.hideProgress (0);
        }
        // Completion waits for the drag end, and finishflag stays set afterwards.
        if (finishflag)
		{
			finishTool ();
			SetDragEnable (false);
			SetTouchEnable (false);
			m_drag.BackPosition ();

			_paintFinish.Invoke ();

			if (_proBar != null&&_isShowProgress)
			{
				_proBar.hideProgress (0.5f);

			}
		}

	}

    /// <summary>
    /// Shows an indicator at the collider's bounds center, keyed by its object name, only if it is
    /// enabled and its own object is active.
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
