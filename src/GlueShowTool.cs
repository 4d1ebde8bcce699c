/*
 * On the first hover, disables the touched collider, clears indicators and locks the tool against
 * drag and touch. It then plays a short glue animation that fades the collider's Image in. Only
 * hoverObjs[0] is examined, since the break sits outside the enabled test.
 */
using DG.Tweening;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;
using UnityEngine.Events;


public class GlueShowTool: CollisionTriggerTool
{
    [Space]
    [Header("GlueShow Tool")]
    [SerializeField]
    private UnityEvent m_OnHoverconfirmEvent = new UnityEvent();
    public UnityEvent OnHoverconfirmEvent { get { return m_OnHoverconfirmEvent; } }




    protected override void OnToolHover(Collider2D[] hoverObjs)
    {
        Collider2D col;
        for (int i = 0; i < hoverObjs.Length; i++)
        {
            col = hoverObjs[i];
            if (col.enabled)
            {
                col.enabled = false;

                removeIndicators();

                SetDragEnable(false);
                SetTouchEnable(false);

                playflowGlue(col);
            }
            break;
        }
    }

    private void playflowGlue(Collider2D col)
    {
        Sequence sequence = DOTween.Sequence();
        // Moves the tool to 0.7 units above the target in 0.5 s, then shifts it by (50, -50) in
        // local space from there; the tool returns when the sequence completes.
        sequence.Append(transform.DOMove(col.transform.position + new Vector3(0,0.7f,0), 0.5f));
        sequence.Append(transform.DOLocalMove(new Vector3(50, -50, 0), 0.5f).SetRelative());
        sequence.OnComplete(()=> 
        {
            m_drag.BackPosition();
        });

        // The fade starts at 0.6 s and so overlaps the second move.
        col.GetComponent<Image>().DOFade(1, 0.8f).SetDelay(0.6f);
    }



}
