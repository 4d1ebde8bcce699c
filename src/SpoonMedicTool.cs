/*
 * Spoon tool that confirms a hover by locking input, raising its event and shrinking and fading
 * its show image. It then emits particles, returns to the start position after half a second, and
 * restores the image unless SetShow_Show turned that off.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.EventSystems;
using UnityEngine.Events;
using DG.Tweening;
using UnityEngine.UI;

public class SpoonMedicTool : CollisionTriggerTool
{
    [Space]
    [Header("SpoonMedicTool Tool")]
    [SerializeField]
    private UnityEvent m_OnHoverconfirmEvent = new UnityEvent();
    private Image _Show;
    public UnityEvent OnHoverconfirmEvent
    {
        get
        {
            return m_OnHoverconfirmEvent;
        }
    }
    protected override void Start()
    {
        base.Start();
        _Show = transform.Find("show").GetComponent<Image>();

    }
  
    /// <summary>
    /// The break sits outside the if, so only the first collider is checked; if that one is
    /// disabled, the hover is ignored.
    /// </summary>
    protected override void OnToolHover(Collider2D[] hoverObjs)
    {
        foreach (var item in hoverObjs)
        {
            if (item.enabled)
            {
                removeIndicators();
                SetDragEnable(false);
                SetTouchEnable(false);
                playshowAnim();
                m_OnHoverconfirmEvent.Invoke();
            }
            break;
        }
    }
    /// <summary>
    /// Shrinks the image over 0.4s while fading it out between 0.2s and 0.4s; particles start when
    /// the shrink completes.
    /// </summary>
    void playshowAnim()
    {
        _Show.transform.DOScale(Vector3.zero, 0.4f).OnComplete(finishPlayAnim);
        _Show.DOFade(0, 0.2f).SetDelay(0.2f);
        
    }
    void finishPlayAnim()
    {
        showToolParticles(Vector3.zero);
        StartCoroutine(toolBackPosition());
    }
    /// <summary>
    /// The restored image fades in only after m_drag.backDuring, so it reappears once the tool is
    /// back.
    /// </summary>
    IEnumerator toolBackPosition ()  {
        yield return new WaitForSeconds(0.5f);
        m_drag.BackPosition();
        if(_isshow_Show )
        {
            _Show.transform.localScale = Vector3.one;
            _Show.DOFade(1, 0.1f).SetDelay(m_drag.backDuring);
           
        }
      
    }

    public void show_Show()
    {
        _Show.DOFade(1, 0.2f);
    }
    private bool _isshow_Show = true;
    /// <summary>
    /// Calling it with no argument disables restoring the image after the next return.
    /// </summary>
    public void SetShow_Show(bool isShow = false)
    {
        _isshow_Show = isShow;
    }
}
