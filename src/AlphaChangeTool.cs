/*
 * Fades the sprites under a dragged tool in or out as it hovers over their colliders, and finishes
 * the tool once every collider's sprite reaches full or zero alpha. Start picks the first phase
 * from _UseType. Each throttled hover step changes one sprite's alpha, redraws the progress bar
 * and then checks whether all sprites are done. In the two-phase modes (ShowToHide, HideToShow),
 * finishing the first phase flips _TypeNow and re-enables the colliders, and the tool finishes
 * only after the second phase. The bar value is kept in _proBarValue so a new drag resumes from
 * the last value.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;
using UnityEngine.Events;


public class AlphaChangeTool : CollisionTriggerTool
{
    [Space]
    [Header("AlphaChange Tool")]
    public HoverType _UseType;

    /// <summary>
    /// When true, every collider's sprite takes the alpha of the sprite just changed, so the whole
    /// set fades as one and finishes together.
    /// </summary>
    public bool _BothChangeAlpha;
    /// <summary>
    /// Number of hover steps to skip between alpha changes: a change happens only when the counter
    /// exceeds this value, so 5 means one change on every sixth hover call that finds an enabled
    /// collider.
    /// </summary>
    public int _hideSpeed = 5;
    /// <summary>
    /// Alpha added or removed per change; with 0.2, a sprite at alpha 0 needs five changes to reach
    /// 1.
    /// </summary>
    public float _hidePerAlpha = 0.2f;
    [SerializeField]
    private UnityEvent _finishToolevent = new UnityEvent();
    public UnityEvent OnfinishToolevent { get { return _finishToolevent; } }

    [SerializeField]
    private UnityEvent _updateOnceEvt = new UnityEvent();
    public UnityEvent onUpdateOnceEvent { get { return _updateOnceEvt; } }
    [SerializeField]
    private UnityEvent _finishOnceEvt = new UnityEvent();
    public UnityEvent onfinishOnceEvent { get { return _finishOnceEvt; } }

    /// <summary>
    /// Hover counter compared with _hideSpeed; it is reset to 0 after each alpha change.
    /// </summary>
    private int _perSubTiems = 0;
    private int finishNum = 0;
    private ProgressBar _proBar;
    /// <summary>
    /// Last percentage sent to the bar, applied again in OnDragToolBegin so progress carries over
    /// between drags.
    /// </summary>
    private float _proBarValue = 0;
    /// <summary>
    /// Current phase, which only ever holds Show or Hide; in the two-phase modes it flips once the
    /// first phase completes.
    /// </summary>
    private HoverType _TypeNow;

    // Use this for initialization
    protected override void Start()
    {
        base.Start();
        _proBar = ProgressBar.AddBarToScene();

        if( _UseType == HoverType.Show || _UseType == HoverType.ShowToHide )
        {
            _TypeNow = HoverType.Show;
        }
        else
        {
            _TypeNow = HoverType.Hide;
        }
    }

    protected override void OnDragToolBegin(UGUIDrag drag, PointerEventData eventData)
    {
        base.OnDragToolBegin(drag, eventData);

        if (_proBar != null)
        {
            _proBar.showProgress();
            _proBar.SetPersent(_proBarValue);
        }
    }

    protected override void OnDragToolEnd(UGUIDrag drag, PointerEventData eventData)
    {
        base.OnDragToolEnd(drag, eventData);

        _proBar.hideProgress(0);
    }

    protected override void OnToolHover(Collider2D[] hoverObjs)
    {
        // Only the first enabled collider in hoverObjs is handled per call, because the break
        // below stops the loop even when no alpha change is due. Disabled colliders, which the
        // finish checks switch off, are skipped.
        foreach (Collider2D col in hoverObjs)
        {
            if (col.enabled)
            {
                _perSubTiems++;

                if (_perSubTiems > _hideSpeed)
                {
                    _perSubTiems = 0;
                    if (_TypeNow == HoverType.Show)
                    {
                        AddColAlpha(col);


                        // updateprogress reads _TypeNow, so it runs before the phase may flip
                        // below and draws the step that was just taken.
                        updateprogress();

                        if (CheckAddFinish())
                        {
                            // In ShowToHide, completing the show phase switches to hiding and
                            // re-enables the colliders that CheckAddFinish disabled, so they
                            // respond to hovering again; every other mode finishes here.
                            if(_UseType == HoverType.ShowToHide)
                            {
                                _TypeNow = HoverType.Hide;
                                reseatCollider();
                            }
                            else
                            {
                                finish();
                            }
                        }
                    }
                    else
                    {
                        SubColAlpha(col);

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
                break;
            }
        }
    }

    /// <summary>
    /// Raises the hovered sprite's alpha by _hidePerAlpha, or snaps it to exactly 1 when a full
    /// step would pass 1. Example with a step of 0.2: alpha 0.5 becomes 0.7 and then 0.9; at 0.9
    /// the test 0.9 &lt;= 0.8 fails, so alpha is set to 1 and _finishOnceEvt fires. _updateOnceEvt
    /// fires on every call.
    /// </summary>
    private void AddColAlpha(Collider2D col)
    {
        _updateOnceEvt.Invoke();
        // Expects the hovered collider's object to carry a SpriteRenderer.
        SpriteRenderer spr = col.GetComponent<SpriteRenderer>();

        if (spr.color.a <= 1.0f - _hidePerAlpha)
        {
            spr.color += new Color(0, 0, 0, _hidePerAlpha);

             
        }
        else
        {
            Color color = spr.color;
            color.a = 1;
            spr.color = color;
            _finishOnceEvt.Invoke();
        }

        if (_BothChangeAlpha)
        {
            Color color;
            SpriteRenderer sprTmp;
            for (int i = 0; i < colliders.Length; i++)
            {
                sprTmp = colliders[i].GetComponent<SpriteRenderer>();
                color = sprTmp.color;
                color.a = spr.color.a;
                sprTmp.color = color;
            }
        }
    }

    /// <summary>
    /// Returns true only when every collider's sprite alpha equals 1 exactly. Each finished
    /// collider is disabled and its indicator is removed by object name, so later hovers skip it
    /// while the other sprites are still fading.
    /// </summary>
    private bool CheckAddFinish()
    {
        bool isAllFinish = true;
        for (int i = 0; i < colliders.Length; i++)
        {
            if (colliders[i].GetComponent<SpriteRenderer>().color.a == 1)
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
    /// Re-enables every collider and shows the indicators again for the second phase.
    /// </summary>
    private void reseatCollider()
    {
        for (int i = 0; i < colliders.Length; i++)
        {
            colliders[i].enabled = true;
        }
        showIndicators();
    }



    /// <summary>
    /// Lowers alpha toward 0 in the same way AddColAlpha raises it. Example with a step of 0.2:
    /// alpha 0.3 becomes 0.1; then the test 0.1 &gt;= 0.2 fails, so alpha is set to 0 and
    /// _finishOnceEvt fires.
    /// </summary>
    private void SubColAlpha(Collider2D col)
    {
        _updateOnceEvt.Invoke();
        SpriteRenderer spr = col.GetComponent<SpriteRenderer>();

        if (spr.color.a >= _hidePerAlpha)
        {

            spr.color -= new Color(0, 0, 0, _hidePerAlpha);
        }
        else
        {
            Color color = spr.color;
            color.a = 0;
            spr.color = color;
            _finishOnceEvt.Invoke();
        }

        if (_BothChangeAlpha)
        {
            Color color;
            SpriteRenderer sprTmp;
            for (int i = 0; i < colliders.Length; i++)
            {
                sprTmp = colliders[i].GetComponent<SpriteRenderer>();
                color = sprTmp.color;
                color.a = spr.color.a;
                sprTmp.color = color;
            }
        }
    }

    /// <summary>
    /// Same as CheckAddFinish, except that a sprite counts as done only at alpha exactly 0.
    /// </summary>
    private bool CheckSubFinish()
    {
        bool isAllFinish = true;
        for (int i = 0; i < colliders.Length; i++)
        {
            if (colliders[i].GetComponent<SpriteRenderer>().color.a == 0)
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
    /// Averages each sprite's progress toward the current target as a percentage: alpha when
    /// showing, 1 minus alpha when hiding. The two-phase modes map the first phase to 0–50 and the
    /// second to 50–100. Example, ShowToHide in the Hide phase with alphas 1 and 0.4: (0 + 0.6) / 2
    /// × 100 = 30, drawn as 50 + 15 = 65.
    /// </summary>
    private void updateprogress()
    {
        float alphaper = 0;
        if (_TypeNow == HoverType.Hide)
        {
            for (int i = 0; i < colliders.Length; i++)
            {
                alphaper += 1-colliders[i].GetComponent<SpriteRenderer>().color.a;
            }
        }
        else
        {
            for (int i = 0; i < colliders.Length; i++)
            {
                alphaper += colliders[i].GetComponent<SpriteRenderer>().color.a;
            }
        }

        // With no colliders this is 0/0 in float arithmetic, which gives NaN.
        alphaper = alphaper / colliders.Length *100;

        if( _UseType == HoverType.Show || _UseType == HoverType.Hide || _UseType == HoverType.None )
        {
            _proBar.SetPersent(alphaper);
        }
        else if( _UseType == HoverType.ShowToHide )
        {
            if( _TypeNow == HoverType.Show )
            {
                alphaper = alphaper*0.5f;
                _proBar.SetPersent(alphaper);
            }
            else
            {
                alphaper = 50 + alphaper * 0.5f;
                _proBar.SetPersent(alphaper);
            }
        }
        else
        {
            // This branch covers HideToShow, whose first phase is Hide.
            if( _TypeNow == HoverType.Hide )
            {
                alphaper = alphaper * 0.5f;
                _proBar.SetPersent(alphaper);
            }
            else
            {
                alphaper = 50 + alphaper * 0.5f;
                _proBar.SetPersent(alphaper);
            }
        }

        _proBarValue = alphaper;
    }

    /// <summary>
    /// Ends the tool for good: finishTool stops its effects, then indicators are cleared, drag and
    /// touch are disabled, the tool returns to its position, the bar is hidden and _finishToolevent
    /// is raised last.
    /// </summary>
    private void finish()
    {
        finishTool();
        removeIndicators();
        SetDragEnable(false);
        SetTouchEnable(false);

        m_drag.BackPosition();

        if(_proBar != null)
             _proBar.hideProgress(0.7f);

        _finishToolevent.Invoke();
    }

    /// <summary>
    /// Adds to the base finish by stopping the drag particle effect and the drag sound. The sound
    /// id is cleared, so a second call skips the stop.
    /// </summary>
    public override void finishTool()
    {
        base.finishTool();
        if(dragingParticle)
        {
            dragingParticle.Stop();
        }

        if ( !string.IsNullOrEmpty(m_dragingToolSoundId))
        {
            AudioManager.Instance.StopMusicByGUID(m_dragingToolSoundId);
            m_dragingToolSoundId = null;
        }
    }

    /// <summary>
    /// Re-enables all colliders without showing indicators or changing _TypeNow.
    /// </summary>
    public void resetCollider()
    {
        for (int i = 0; i < colliders.Length; i++)
        {
            colliders[i].enabled = true;
        }
    }

    /// <summary>
    /// Fade modes for _UseType; _TypeNow only ever holds Show or Hide.
    /// </summary>
    public enum HoverType
    {
        None,
        Show,
        Hide,
        ShowToHide,
        HideToShow
    }
}
