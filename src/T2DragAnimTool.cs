using UnityEngine;
using UnityEngine.Events;
using DG.Tweening;

public class T2DragAnimTool : CollisionTriggerTool
{
    [Space]
    [Header("DragTool Tool")]
    [SerializeField]
    private UnityEvent m_OnHoverconfirmEvent = new UnityEvent();

    public UnityEvent OnHoverconfirmEvent
    {
        get { return m_OnHoverconfirmEvent; }
    }

    [SerializeField]
    private UnityEvent m_OnHoverFinishEvent = new UnityEvent();

    public UnityEvent OnHoverFinishEvent
    {
        get { return m_OnHoverFinishEvent; }
    }

    /// <summary>
    /// Wipes an item away in one hover. The first enabled hovered collider is disabled, and drag
    /// and touch are locked. The item's sprite fades out while the tool image shakes left and back.
    /// When that sequence completes, the tool returns and OnHoverconfirmEvent fires. The tool
    /// finishes when every collider is disabled. Drag and touch stay off after each hover, and
    /// nothing in this class turns them back on.
    /// </summary>
    protected override void OnToolHover(Collider2D[] hoverObjs)
    {
        foreach (var col in hoverObjs)
        {
            if (col.enabled)
            {
                col.enabled = false;
                removeIndicators();
                SetDragEnable(false);
                SetTouchEnable(false);
                hoverPlay(col);
            }
            break;
        }
    }

    private void hoverPlay(Collider2D col)
    {
        // Fades the collider's SpriteRenderer to transparent over 0.5 seconds after a 0.2 second
        // delay; this runs next to the 0.6 second shake.
        col.GetComponent<SpriteRenderer>().DOFade(0, 0.5f).SetDelay(0.2f);

        Sequence mySequence = DOTween.Sequence();
        // Moves the tool image to local x -40 and then back to 0, 0.3 seconds each.
        mySequence.Append(tool_default_Image.transform.DOLocalMoveX(-40, 0.3f));
        mySequence.Append(tool_default_Image.transform.DOLocalMoveX(0, 0.3f));

        mySequence.OnComplete(() =>
        {
            m_drag.BackPosition();
            m_OnHoverconfirmEvent.Invoke();
            // The finish check runs only after the animation, so OnHoverFinishEvent follows the
            // last OnHoverconfirmEvent.
            checkfinish();
        });
    }

    private void checkfinish()
    {
        var isFinishMove = true;
        // Every collider must be disabled; one enabled entry keeps the tool from finishing.
        for (int i = 0; i < colliders.Length; i++)
        {
            if (colliders[i].enabled)
                isFinishMove = false;
        }
        if (isFinishMove)
        {
            finishTool();
            m_OnHoverFinishEvent.Invoke();
        }
    }

    public override void finishTool()
    {
        base.finishTool();
        if (!string.IsNullOrEmpty(m_dragingToolSoundId))
        {
            AudioManager.Instance.StopMusicByGUID(m_dragingToolSoundId);
            m_dragingToolSoundId = null;
        }
    }
}
