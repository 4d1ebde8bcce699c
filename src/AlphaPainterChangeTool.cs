/*
 * Fades the canvas alpha of each collider's RenderTexturePainter while the dragged tool hovers
 * over the colliders, stepping alpha up in a Show pass and down in a Hide pass. _UseType picks one
 * pass or two chained passes, and _TypeNow holds the pass now running. OnToolHover throttles steps
 * with a counter, changes one painter, refreshes the bar, then checks which colliders reached
 * their target and disables them. When all are done, the tool either switches pass and re-enables
 * the colliders, or calls finish, which stops the tool, returns the dragged object and fires the
 * finish event.
 */
using UnityEngine;
using UnityEngine.Events;
/// <summary>
/// 控制RenderTexturePainter的Alpha值、从0->1 ,1->0,和Collider2D配合使用。最后检查所有OBJ，全部显示出来后完成。 
/// </summary>
public class AlphaPainterChangeTool : CollisionTriggerTool
{
  
    /// <summary>
    /// Show raises alpha to 1 and Hide lowers it to 0. ShowToHide and HideToShow run both passes in
    /// that order. Start treats None as a single Hide pass.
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
    /// When true, each step copies the touched painter's new alpha to every collider's painter, so
    /// all canvases move together.
    /// </summary>
    public bool _BothChangeAlpha = false;
    /// <summary>
    /// The counter must exceed this value before a step happens, so 5 gives one step on every sixth
    /// hover call with an enabled collider.
    /// </summary>
    public int _hideSpeed = 5;
    /// <summary>
    /// Alpha added or removed per step. With 0.2, a painter needs about five steps to go from 0 to
    /// 1.
    /// </summary>
    public float _hidePerAlpha = 0.2f;


    /// <summary>
    /// Counts hover calls toward the next step. It is shared by all colliders, not kept per
    /// collider.
    /// </summary>
    private int _perSubTiems = 0;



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
    /// Last percent shown, so the bar resumes at the same value when the next drag starts.
    /// </summary>
    private float _proBarValue;

    /// <summary>
    /// Holds only Show or Hide. The compound values of _UseType are never stored here.
    /// </summary>
    HoverType _TypeNow;
    protected override void Start()
    {
        base.Start();
        _proBar = ProgressBar.AddBarToScene();
        if (_UseType == HoverType.Show || _UseType == HoverType.ShowToHide)
        {
            _TypeNow = HoverType.Show;
        }
        else
        {
            _TypeNow = HoverType.Hide;
        }

    }
    /// <summary>
    /// Guards initCanvasAlpha so the canvases are set only on the first drag.
    /// </summary>
    bool _isInitCanvas=false;

    protected override void OnDragToolBegin(UGUIDrag drag, UnityEngine.EventSystems.PointerEventData eventData)
    {
        base.OnDragToolBegin(drag, eventData);
        if (_proBar != null)
        {
            _proBar.showProgress();
            _proBar.SetPersent(_proBarValue);
        }
        // Sets every canvas once to where the first pass starts: 0 for a Show pass, 1 for a Hide
        // pass. Each collider must carry a RenderTexturePainter, or this throws.
        initCanvasAlpha();
    }


    void initCanvasAlpha()
    {
        if (!_isInitCanvas)
        {
            _isInitCanvas = true;
            foreach ( Collider2D item in colliders)
            {
                item.GetComponent<RenderTexturePainter>().canvasAlpha = _TypeNow == HoverType.Show ? 0 : 1;
            }
        }
    }

    protected override void OnDragToolEnd(UGUIDrag drag, UnityEngine.EventSystems.PointerEventData eventData)
    {
        base.OnDragToolEnd(drag, eventData);
        // Hides the bar at once. Its value stays in _proBarValue for the next drag.
        _proBar.hideProgress(0);
    }

    /// <summary>
    /// Only the first enabled collider in hoverObjs is handled per call, because the return leaves
    /// the loop after it, whether or not a step happened.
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
                        // A finished pass either flips to the other pass, with colliders and
                        // indicators turned back on, or ends the tool.
                        if (CheckAddFinish())
                        {
                            if (_UseType == HoverType.ShowToHide)
                            {
                                _TypeNow = HoverType.Hide;
                                reseatCollider();
                            }
                            else {
                                finish();
                            }

                          
                        }
                    }
                    else
                    {
                        SubColAlpha(hitObj);
                        updateprogress();
                        if (CheckSubFinish())
                        {
                            if (_UseType == HoverType.HideToShow)
                            {
                                _TypeNow = HoverType.Show;
                                reseatCollider();
                            }
                            else
                            {
                                finish();
                            }
                        }
                    }
                   

                   
                  
                }
                return;
            }

        }
    }
    /// <summary>
    /// Raises alpha by one step. If a full step would pass 1, alpha is clamped to exactly 1 and the
    /// once-finish event fires. For example, with a step of 0.2, an alpha of 0.9 is above 0.8, so
    /// it becomes 1.
    /// </summary>
    void  AddColAlpha (Collider2D col)
    {
        _updateOnceEvt.Invoke();

        RenderTexturePainter render = col.GetComponent<RenderTexturePainter>();
        if (render.canvasAlpha <= (1 - _hidePerAlpha) )
        {
            render.canvasAlpha += _hidePerAlpha;
        }
        else
        {
            render.canvasAlpha = 1;
            _finishOnceEvt.Invoke();
        }
        if (_BothChangeAlpha)
        {
            RenderTexturePainter temprender;
            for (int i = 0; i < colliders.Length; i++)
            {
                temprender = colliders[i].GetComponent<RenderTexturePainter>();
                temprender.canvasAlpha = render.canvasAlpha;

            }
        }
    }

    /// <summary>
    /// The exact comparison with 1 relies on the clamp. Finished colliders are disabled and lose
    /// their indicator, so later hovers skip them. Returns true only when every painter is at 1.
    /// </summary>
    bool CheckAddFinish()
    {
        bool isAllFinish = true;
        for (int i = 0; i < colliders.Length; i++)
        {
            if (colliders[i].GetComponent<RenderTexturePainter>().canvasAlpha == 1)
            {
                   colliders[i].enabled = false;
                   removeIndicator(colliders[i].gameObject.name);
            }
            else
            {
                isAllFinish = false;
            }
        }
        return isAllFinish;
    }
    /// <summary>
    /// Turns all colliders and indicators back on so the second pass can reach them.
    /// </summary>
    void reseatCollider()
    {
        for (int i = 0; i < colliders.Length; i++)
        {
            colliders[i].enabled = true;
        }
        showIndicators();
    }
    /// <summary>
    /// Lowers alpha by one step. If less than a step is left, alpha is clamped to exactly 0 and the
    /// once-finish event fires. For example, with a step of 0.2, an alpha of 0.1 becomes 0.
    /// </summary>
    void SubColAlpha(Collider2D col)
    {
        _updateOnceEvt.Invoke();

        RenderTexturePainter render = col.GetComponent <RenderTexturePainter>();

        if (render.canvasAlpha >= _hidePerAlpha)
        {
            render.canvasAlpha -= _hidePerAlpha;
        }
        else
        {
            render.canvasAlpha  = 0;
            _finishOnceEvt.Invoke();
        }
        if (_BothChangeAlpha)
        {
            RenderTexturePainter temprender;
            for (int i = 0; i < colliders.Length; i++)
            {
                temprender = colliders[i].GetComponent<RenderTexturePainter>();
                temprender.canvasAlpha = render.canvasAlpha;
                
            }
        }
    }

    bool CheckSubFinish()
    {
        bool isAllFinish = true;
        for (int i = 0; i < colliders.Length; i++)
        {
            if (colliders[i].GetComponent<RenderTexturePainter>().canvasAlpha == 0)
            {
                colliders[i].enabled = false;
                removeIndicator(colliders[i].gameObject.name);
            }
            else
            {
                isAllFinish = false;
            }
        }
        return isAllFinish;
    }

    /// <summary>
    /// In a Hide pass each painter adds 1 minus its alpha, and in a Show pass it adds its alpha.
    /// The sum is then averaged over the colliders and scaled to 0-100.
    /// </summary>
    void updateprogress()
    {
        float nowper = 0;
        if (_TypeNow == HoverType.Hide)
        {
           
            for (int i = 0; i < colliders.Length; i++)
            {
                
                nowper += (1 - colliders[i].GetComponent<RenderTexturePainter>().canvasAlpha);
            }
        }
        else {
          
            for (int i = 0; i < colliders.Length; i++)
            {
               
                nowper += colliders[i].GetComponent<RenderTexturePainter>().canvasAlpha;
            }
        }
        nowper = nowper / colliders.Length * 100;

        if (_UseType == HoverType.Show || _UseType == HoverType.Hide || _UseType == HoverType.None)
        {
            _proBar.SetPersent(nowper);
        }
        else if (_UseType == HoverType.ShowToHide)
        {
            // Two-pass modes give each pass half the bar. Take ShowToHide with two painters at 1
            // and 0.5. In the Show pass that gives 75, halved to 37.5. The same progress in the
            // Hide pass gives 50 + 37.5 = 87.5.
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
    void finish()
    {
        finishTool();
        removeIndicators();
        SetDragEnable(false);
        SetTouchEnable(false);
        m_drag.BackPosition();

        if (_proBar != null)
        {
            _proBar.hideProgress(0.7f);
        }
        _finishToolevent.Invoke();

    }
    /// <summary>
    /// Also stops the dragging particle and the drag sound. The stored sound id is cleared so the
    /// sound is stopped only once.
    /// </summary>
    public override void finishTool()
    {
        base.finishTool();
        if (dragingParticle)
        {
            dragingParticle.Stop();
        }

        if (!string.IsNullOrEmpty(m_dragingToolSoundId))
        {
            AudioManager.Instance.StopMusicByGUID(m_dragingToolSoundId);
            m_dragingToolSoundId = null;
        }
    }

    /// <summary>
    /// Re-enables the colliders without restoring indicators, alpha or the current pass.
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
