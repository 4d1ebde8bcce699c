/*
 * Fades UI Images in or out while a dragged tool hovers over their colliders, ending the tool once
 * every Image reaches full or zero alpha. _TypeNow starts in Show or Hide according to _UseType.
 * Each throttled hover step changes one Image, redraws the progress bar and checks whether all
 * Images are done. In ShowToHide and HideToShow, the first completed phase flips _TypeNow and
 * re-enables the colliders; finish runs only after the second. _proBarValue holds the last bar
 * value so the next drag shows it at once.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;
using UnityEngine.Events;

public class AlphaImgChangeTool : CollisionTriggerTool
{
    [Space]
    [Header("AlphaChange Tool")]
    public HoverType _UseType;

    /// <summary>
    /// When set, every collider's Image copies the alpha of the Image just changed, so all Images
    /// fade together.
    /// </summary>
    public bool _BothChangeAlpha;
    /// <summary>
    /// An alpha change happens only when the hover counter exceeds this value; with 5, every sixth
    /// qualifying hover call changes alpha.
    /// </summary>
    public int _hideSpeed = 5;
    /// <summary>
    /// Alpha step per change; at 0.2, going from 0 to 1 takes five changes.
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
    /// Hover counter checked against _hideSpeed and reset after each alpha change.
    /// </summary>
    private int _perSubTiems = 0;
    private int finishNum = 0;
    private ProgressBar _proBar;
    /// <summary>
    /// Last bar percentage, applied again when a new drag begins.
    /// </summary>
    private float _proBarValue = 0;
    /// <summary>
    /// Active phase, only Show or Hide; it flips after the first phase in the two-phase modes.
    /// </summary>
    private HoverType _TypeNow;

    // Use this for initialization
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
        // Handles just the first enabled collider per call; the break ends the loop whether or not
        // the counter allowed a change. Colliders disabled by the finish checks are skipped.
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


                        // Runs while _TypeNow still names the phase that was just stepped, so the
                        // bar reflects that step before any phase flip.
                        updateprogress();

                        if (CheckAddFinish())
                        {
                            // Only ShowToHide moves on to a hide phase, re-enabling the colliders
                            // that were switched off; other modes finish.
                            if (_UseType == HoverType.ShowToHide)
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
    /// Adds _hidePerAlpha to the hovered Image's alpha, or sets it to exactly 1 when the step would
    /// go past 1. Example with a step of 0.2: 0.5 → 0.7 → 0.9, then 0.9 &lt;= 0.8 is false, so
    /// alpha becomes 1 and _finishOnceEvt fires. _updateOnceEvt fires on every call.
    /// </summary>
    private void AddColAlpha(Collider2D col)
    {
        _updateOnceEvt.Invoke();
        // Expects the hovered collider's object to carry an Image component.
        Image image = col.GetComponent<Image>();

        if (image.color.a <= 1.0f - _hidePerAlpha)
        {
            image.color += new Color(0, 0, 0, _hidePerAlpha);


        }
        else
        {
            Color color = image.color;
            color.a = 1;
            image.color = color;
            _finishOnceEvt.Invoke();
        }

        if (_BothChangeAlpha)
        {
            Color color;
            Image imageTmp;
            for (int i = 0; i < colliders.Length; i++)
            {
                imageTmp = colliders[i].GetComponent<Image>();
                color = imageTmp.color;
                color.a = image.color.a;
                imageTmp.color = color;
            }
        }
    }

    /// <summary>
    /// True only when every Image alpha is exactly 1. Finished colliders are disabled and their
    /// indicators removed by object name, so hovering no longer affects them while the others catch
    /// up.
    /// </summary>
    private bool CheckAddFinish()
    {
        bool isAllFinish = true;
        for (int i = 0; i < colliders.Length; i++)
        {
            if (colliders[i].GetComponent<Image>().color.a == 1)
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
    /// Turns every collider back on and shows the indicators for the next phase.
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
    /// Subtracts _hidePerAlpha from the hovered Image's alpha, or sets it to exactly 0 when less
    /// than a full step remains. Example with a step of 0.2: 0.3 → 0.1, then 0.1 &gt;= 0.2 is
    /// false, so alpha becomes 0 and _finishOnceEvt fires.
    /// </summary>
    private void SubColAlpha(Collider2D col)
    {
        _updateOnceEvt.Invoke();
        Image image = col.GetComponent<Image>();

        if (image.color.a >= _hidePerAlpha)
        {

            image.color -= new Color(0, 0, 0, _hidePerAlpha);
        }
        else
        {
            Color color = image.color;
            color.a = 0;
            image.color = color;
            _finishOnceEvt.Invoke();
        }

        if (_BothChangeAlpha)
        {
            Color color;
            Image imageTmp;
            for (int i = 0; i < colliders.Length; i++)
            {
                imageTmp = colliders[i].GetComponent<Image>();
                color = imageTmp.color;
                color.a = image.color.a;
                imageTmp.color = color;
            }
        }
    }

    /// <summary>
    /// Like CheckAddFinish, but an Image counts as done only at alpha exactly 0.
    /// </summary>
    private bool CheckSubFinish()
    {
        bool isAllFinish = true;
        for (int i = 0; i < colliders.Length; i++)
        {
            if (colliders[i].GetComponent<Image>().color.a == 0)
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
    /// Turns the mean progress toward the current target into a percentage, using alpha when
    /// showing and 1 minus alpha when hiding. Two-phase modes scale the first phase into 0–50 and
    /// the second into 50–100. Example, HideToShow in the Hide phase with alphas 0.2 and 0.6: (0.8
    /// + 0.4) / 2 × 100 = 60, drawn as 30.
    /// </summary>
    private void updateprogress()
    {
        float alphaper = 0;
        if (_TypeNow == HoverType.Hide)
        {
            for (int i = 0; i < colliders.Length; i++)
            {
                alphaper += 1 - colliders[i].GetComponent<Image>().color.a;
            }
        }
        else
        {
            for (int i = 0; i < colliders.Length; i++)
            {
                alphaper += colliders[i].GetComponent<Image>().color.a;
            }
        }

        // An empty colliders array makes this 0/0 in float arithmetic, which is NaN.
        alphaper = alphaper / colliders.Length * 100;

        if (_UseType == HoverType.Show || _UseType == HoverType.Hide || _UseType == HoverType.None)
        {
            _proBar.SetPersent(alphaper);
        }
        else if (_UseType == HoverType.ShowToHide)
        {
            if (_TypeNow == HoverType.Show)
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
        else
        {
            // This branch covers HideToShow, which hides first and shows second.
            if (_TypeNow == HoverType.Hide)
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
    /// Permanent completion: stops effects through finishTool, clears indicators, disables drag and
    /// touch, returns the tool, hides the bar and finally raises _finishToolevent.
    /// </summary>
    private void finish()
    {
        finishTool();
        removeIndicators();
        SetDragEnable(false);
        SetTouchEnable(false);

        m_drag.BackPosition();

        if (_proBar != null)
            _proBar.hideProgress(0.7f);

        _finishToolevent.Invoke();
    }

    /// <summary>
    /// Stops the drag sound and the drag particle effect after the base finish; clearing the sound
    /// id keeps a repeat call from stopping the sound again.
    /// </summary>
    public override void finishTool()
    {
        base.finishTool();
        if (!string.IsNullOrEmpty(m_dragingToolSoundId))
        {
            AudioManager.Instance.StopMusicByGUID(m_dragingToolSoundId);
            m_dragingToolSoundId = null;
        }

        if (dragingParticle)
        {
            dragingParticle.Stop();
        }
    }

    /// <summary>
    /// Re-enables all colliders but leaves indicators and _TypeNow unchanged.
    /// </summary>
    public void resetCollider()
    {
        for (int i = 0; i < colliders.Length; i++)
        {
            colliders[i].enabled = true;
        }
    }

    public enum HoverType
    {
        None,
        Show,
        Hide,
        ShowToHide,
        HideToShow
    }
}
