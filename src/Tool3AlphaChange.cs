/*
 * Fades SpriteRenderer alpha on each collider as the dragged tool hovers. _UseType chooses a
 * single Show or Hide pass or two chained passes, and _TypeNow tracks the pass in progress.
 * OnToolHover throttles steps with a shared counter, changes one sprite's alpha, refreshes the bar
 * and checks whether every collider reached its target. Finishing locks drag and touch, returns
 * the dragged object, fires the finish event, re-enables the first collider and stops the drag
 * sound, without calling finishTool.
 */
using UnityEngine;
using UnityEngine.Events;
///控制SpriteRenderer的Alpha值、从0->1 ,1->0,和Collider2D配合使用。最后检查所有OBJ，全部显示出来后完成  
public class Tool3AlphaChange : CollisionTriggerTool
{
  
    /// <summary>
    /// Show raises alpha to 1 and Hide lowers it to 0. ShowToHide and HideToShow run both passes in
    /// that order. Start treats None as Hide.
    /// </summary>
    public enum HoverType
    { 
        None,
        Show,
        Hide,
        ShowToHide,
        HideToShow,
    }
    #region alphaChange
    [Space]
    [Header("AlphaChange Tool")]
    public HoverType _UseType;
    /// <summary>
    /// When true, every sprite's alpha is set to the touched sprite's new alpha after each step.
    /// Its RGB stays as it was.
    /// </summary>
    public bool _BothChangeAlpha = false;
    /// <summary>
    /// The shared counter must exceed this value, so 5 yields a step on every sixth enabled hover.
    /// </summary>
    public int _hideSpeed = 5;
    /// <summary>
    /// Alpha change per step, on the 0-1 scale of Color.a.
    /// </summary>
    public float _hidePerAlpha = 0.2f;


    private int _perSubTiems = 0;

    private int finishNum;

    [SerializeField]
  

    private UnityEvent _finishToolevent = new UnityEvent();
    [SerializeField]
    private UnityEvent _updateOnceEvt = new UnityEvent();

    [SerializeField]
    private UnityEvent _finishOnceEvt = new UnityEvent();
    public UnityEvent OnfinishToolevent
    {
        get { return _finishToolevent; }
    }

    public UnityEvent onUpdateOnceEvent
    {
        get { return _updateOnceEvt; }
    }

    public UnityEvent onfinishOnceEvent
    {
        get { return _finishOnceEvt; }
    }


    private ProgressBar _proBar;
    /// <summary>
    /// Keeps the last percent so the next drag start restores the bar.
    /// </summary>
    private float _proBarValue;

	HoverType _TypeNow;
	/// <summary>
	/// Chooses the starting pass: Show for Show and ShowToHide, otherwise Hide.
	/// </summary>
	protected override void Start()
	{
		base.Start ();
        _proBar = ProgressBar.AddBarToScene();
		if (_UseType == HoverType.Show || _UseType == HoverType.ShowToHide) {
			_TypeNow = HoverType.Show;
		} else {
			_TypeNow = HoverType.Hide;
		}

	}
    protected override void OnDragToolBegin(UGUIDrag drag, UnityEngine.EventSystems.PointerEventData eventData)
    {
        base.OnDragToolBegin(drag, eventData);
		if (_proBar != null)
        {
            _proBar.showProgress();
            _proBar.SetPersent(_proBarValue);
        }
	
    }

    protected override void OnDragToolEnd(UGUIDrag drag, UnityEngine.EventSystems.PointerEventData eventData)
    {
        base.OnDragToolEnd(drag, eventData);
		_proBar.hideProgress(0);
    }

    /// <summary>
    /// Handles only the first enabled collider per call. The return leaves the loop after it,
    /// whether or not a step happened.
    /// </summary>
    protected override void OnToolHover(Collider2D[] hoverObjs)
    {
        foreach (Collider2D hitObj in hoverObjs)
        {
            if (hitObj.enabled)
            {
                _perSubTiems++;
                if (_perSubTiems > _hideSpeed)
                {
                    _perSubTiems = 0;

                    if (_TypeNow == HoverType.Show)
                    {
                        AddColAlpha(hitObj);
                        updateprogress();
                        if (CheckAddFinish())
                        {

							if (_UseType == HoverType.ShowToHide) {
								_TypeNow = HoverType.Hide;
								reseatCollider ();
							} else {
								finish ();
							}
               
                        }
                    }
                    else
                    {
                        SubColAlpha(hitObj);
                        updateprogress();
                        if (CheckSubFinish())
                        {
							if (_UseType == HoverType.HideToShow) {
								_TypeNow = HoverType.Show;
								reseatCollider ();
							} else {
								finish ();
							}
                         
                        }
                    }
                }
                return;
            }

        }
    }
    /// <summary>
    /// Color addition works per component, so adding (0,0,0,step) changes only alpha. If a full
    /// step would pass 1, alpha is clamped to exactly 1 and the once-finish event fires. For
    /// example, a step of 0.2 on an alpha of 0.85 gives 1.
    /// </summary>
    void  AddColAlpha (Collider2D col)
    {
        _updateOnceEvt.Invoke();

        SpriteRenderer render = col.GetComponent<SpriteRenderer>();
        Color color = render.color;
        if (color.a <= (1 - _hidePerAlpha) )
        {
            color += new Color(0,0,0,_hidePerAlpha);
            render.color = color;
        }
        else
        {
            color.a = 1;
            render.color = color;
            _finishOnceEvt.Invoke();
        }
        if (_BothChangeAlpha)
        {
            Color tempcolor;
            SpriteRenderer temprender;
            for (int i = 0; i < colliders.Length; i++)
            {
                temprender = colliders[i].GetComponent<SpriteRenderer>();
                tempcolor = temprender.color;
                tempcolor.a = color.a;
                temprender.color = tempcolor;

            }
        }
    }

    /// <summary>
    /// The exact comparison with 1 relies on the clamp. Done sprites have their collider disabled
    /// and their indicator removed, so later hovers skip them. Returns true only if every sprite is
    /// at 1.
    /// </summary>
    bool CheckAddFinish()
    {
        bool allShown = true;
        for (int i = 0; i < colliders.Length; i++)
        {
            if (colliders[i].GetComponent<SpriteRenderer>().color.a == 1)
            {
                   colliders[i].enabled = false;
                   removeIndicator(colliders[i].gameObject.name);
            }
            else
            {
                allShown = false;
            }
        }
        return allShown;
    }
	/// <summary>
	/// Turns all colliders and indicators back on for the second pass.
	/// </summary>
	void reseatCollider()
	{
		for (int i = 0; i < colliders.Length; i++)
		{
			
			colliders[i].enabled = true;

		}
		showIndicators ();
	}
    /// <summary>
    /// Subtracts from alpha only. When less than a step is left, alpha is clamped to exactly 0 and
    /// the once-finish event fires. For example, a step of 0.2 on an alpha of 0.15 gives 0.
    /// </summary>
    void SubColAlpha(Collider2D col)
    {
        _updateOnceEvt.Invoke();

        SpriteRenderer render = col.GetComponent <SpriteRenderer>();
        Color color = render.color;
        if (color.a >= _hidePerAlpha)
        {
            color -= new Color(0, 0, 0, _hidePerAlpha);
            render.color = color;
        }
        else
        {
            color.a = 0;
            render.color = color;
            _finishOnceEvt.Invoke();
        }
        if (_BothChangeAlpha)
        {
            Color tempcolor;
            SpriteRenderer temprender;
            for (int i = 0; i < colliders.Length; i++)
            {
                temprender = colliders[i].GetComponent<SpriteRenderer>();
                tempcolor = temprender.color;
                tempcolor.a = color.a;
                temprender.color = tempcolor;
                
            }
        }
    }

    /// <summary>
    /// True only when every sprite's alpha equals 0. Finished colliders are disabled and lose their
    /// indicator.
    /// </summary>
    bool CheckSubFinish()
    {
        bool allHidden = true;
        for (int i = 0; i < colliders.Length; i++)
        {
            if (colliders[i].GetComponent<SpriteRenderer>().color.a == 0)
            {
                colliders[i].enabled = false;
                removeIndicator(colliders[i].gameObject.name);
            }
            else
            {
                allHidden = false;
            }
        }
        return allHidden;
    }

    /// <summary>
    /// Averages per-sprite progress over the colliders as a percent. Each sprite counts 1 minus its
    /// alpha in a Hide pass and its alpha in a Show pass.
    /// </summary>
    void updateprogress()
    {
        float nowper = 0;
        if (_TypeNow == HoverType.Hide)
        {
           
            for (int i = 0; i < colliders.Length; i++)
            {
                
                nowper += (1 - colliders[i].GetComponent<SpriteRenderer>().color.a);
            }
        }
        else {
          
            for (int i = 0; i < colliders.Length; i++)
            {
               
                nowper += colliders[i].GetComponent<SpriteRenderer>().color.a;
            }
        }
        nowper = nowper / colliders.Length * 100;

        if (_UseType == HoverType.Show || _UseType == HoverType.Hide)
        {
            _proBar.SetPersent(nowper);
        }
        else if (_UseType == HoverType.ShowToHide)
        {
            if (_TypeNow == HoverType.Show)
            {

                nowper *= 0.5f;
                _proBar.SetPersent(nowper);
            }
            else
            {
                nowper = 50 + nowper * 0.5f;
                _proBar.SetPersent(nowper);
            }
        }
        else
        {
            // HideToShow runs Hide first, so Hide fills 0-50 and Show fills 50-100. One sprite at
            // 0.4 in the second pass gives 50 + 20 = 70.
            if (_TypeNow == HoverType.Hide)
            {

                nowper *= 0.5f;
                _proBar.SetPersent(nowper);
            }
            else
            {
                nowper = 50 + nowper * 0.5f;
                _proBar.SetPersent(nowper);
            }
        }
        _proBarValue = nowper;

       
    }
    /// <summary>
    /// Does not call finishTool. After firing the event, it re-enables colliders[0] and stops the
    /// drag sound here.
    /// </summary>
    void finish()
    {
        removeIndicators();
        SetDragEnable(false);
        SetTouchEnable(false);
        m_drag.BackPosition();

        if (_proBar != null)
        {
            _proBar.hideProgress(0.7f);
        }
        _finishToolevent.Invoke();
		colliders [0].enabled = true;

		if (!string.IsNullOrEmpty(m_dragingToolSoundId))
		{
			AudioManager.Instance.StopMusicByGUID(m_dragingToolSoundId);
			m_dragingToolSoundId = null;
		}

    }
    public override void finishTool()
    {
        base.finishTool();
    }

    /// <summary>
    /// Re-enables every collider but leaves indicators, alpha and the current pass unchanged.
    /// </summary>
    public void resetCollider()
    {
        for (int i = 0; i < colliders.Length; i++)
        {
             colliders[i].enabled = true;
        }
    }
    #endregion
	
	
}
