/*
 * Lets the player snip items off by dragging a clipper over them. On each hover, the first hovered
 * collider is turned off and its indicator removed. The child "Image" of that collider flies off
 * while the tool briefly shows a cut sprite. When every collider in colliders is disabled,
 * checkfinish ends the tool, returns it and raises OnHoverFinishEvent.
 */
using UnityEngine;
using UnityEngine.Events;
using DG.Tweening;
using System.Collections;

public class ClipTool : CollisionTriggerTool
{

    public Sprite _cuttoolImg;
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
    protected override void OnToolHover(Collider2D[] hoverObjs)
    {
        // Only the first element of hoverObjs is looked at, because the break sits outside the if;
        // a disabled first collider ends the loop with no effect.
        foreach (var col in hoverObjs)
        {
            if (col.enabled)
            {
                // Disabling the collider first means this item is skipped on later hovers and
                // counts as done in checkfinish.
                col.enabled = false;
                removeIndicator(col.name);


                onCutNeil(col);
                checkfinish();
            }
            break;
        }
    }

    private void onCutNeil(Collider2D col)
    {
        var colImg = col.transform.Find("Image");
        // The integer Random.Range gives an x offset from -80 to 79, so the image drops 500 units
        // with a small sideways drift while spinning a full 360 degrees, both over 1.6 seconds.
        colImg.DOLocalMove(colImg.localPosition + new Vector3(Random.Range(-80, 80), -500, 0),1.6f);
        colImg.DOLocalRotate(new Vector3(0, 0, 360),1.6f,RotateMode.LocalAxisAdd);
        AudioManager.Instance.PlaySoundEffect(GameData.Instance.projectPrivateSymbol + "/Tools/eyebrowclip_use");
        // The cut sprite shows for 0.2 seconds, then changeto_defaultImg switches to
        // tool_used_sprite.
        tool_default_Image.sprite = _cuttoolImg;
        StartCoroutine(changetool_defaultImg());
    }

    IEnumerator changetool_defaultImg()
    {
        yield return new WaitForSeconds(0.2f);
        tool_default_Image.sprite = tool_used_sprite;
    }

    private void checkfinish()
    {        
        var isFinishMove = true;
        // The scan has no early exit, so one enabled collider anywhere keeps the tool active.
        for (int i = 0; i < colliders.Length; i++)
        {
            if (colliders[i].enabled)
                isFinishMove = false;
        }
        if (isFinishMove)
        {
            finishTool();
            removeIndicators();
            SetDragEnable(false);
            SetTouchEnable(false);
            m_drag.BackPosition();
            m_OnHoverFinishEvent.Invoke();
        }
    }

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
            // Clearing the id means a second finishTool call skips StopMusicByGUID.
            m_dragingToolSoundId = null;
        }
    }
}
