/*
 * Plays a drop animation over each hovered target. The first enabled one is recorded and disabled,
 * input is blocked, the tool tweens above and to the right of it, and then waterDrop plays on a
 * child Animator. A frame event from the child AnimEventH calls animPlayEnd, which returns the
 * tool, fades the target and resets the Animator. OnFinishEvent fires once the hit count reaches
 * the number of colliders.
 */
using UnityEngine;
using UnityEngine.Events;
using DG.Tweening;

public class DragHoverAnimTool : CollisionTriggerTool
{
    [Space]
    [Header("DragHoverAnimTool Tool")]

    [SerializeField]
    private UnityEvent m_OnHoverOnceEvent = new UnityEvent();
    public UnityEvent OnHoverconfirmEvent
    {
        get { return m_OnHoverOnceEvent; }
    }

    [SerializeField]
    private UnityEvent m_OnFinishEvent = new UnityEvent();
    public UnityEvent OnFinishEvent
    {
        get { return m_OnFinishEvent; }
    }

    Animator _dropWater;
    Collider2D _hovercol = null;
    int _finishNum = 0;

    protected override void Start()
    {
        base.Start();

        // Needs a child carrying AnimEventH with an Animator on the same object. The frame event
        // is how animPlayEnd gets called.
        AnimEventH event_script = this.transform.GetComponentInChildren<AnimEventH>();
        event_script.frameEvent = animPlayEnd;
        _dropWater = event_script.GetComponent<Animator>();

    }

    protected override void OnToolHover(Collider2D[] hoverObjs)
    {
        foreach (Collider2D col in hoverObjs)
        {
            if (col.enabled)
            {
                _hovercol = col;
                col.enabled = false;

                removeIndicators();
                SetDragEnable(false);
                SetTouchEnable(false);
                playDropAnim(col);

                m_OnHoverOnceEvent.Invoke();

                _finishNum++;
                checkFinish();
            }
            break;
        }
    }

    private void playDropAnim(Collider2D col)
    {
        this.transform.DOMove(col.transform.position + new Vector3(0.6f, 0.65f, 0), 0.2f)
            .OnComplete(()=> { _dropWater.Play("waterDrop"); });
    }

    /// <summary>
    /// Fades only the most recently hovered target, over 1 s after a 0.3 s delay. That target must
    /// have a SpriteRenderer.
    /// </summary>
    void animPlayEnd()
    {
        m_drag.BackPosition();
        if (_hovercol != null)
        {
             _hovercol.GetComponent<SpriteRenderer>().DOFade(0, 1f).SetDelay(0.3f);
        }
        _dropWater.Play("New State");

    }

    /// <summary>
    /// With 3 colliders, the event fires on the third hit.
    /// </summary>
    void checkFinish()
    {
        if (_finishNum >= colliders.Length)
        {
            m_OnFinishEvent.Invoke();
        }

    }
}
