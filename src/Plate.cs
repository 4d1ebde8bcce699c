using System;
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;

/// <summary>
/// Plate that cleaning tools carry their catch to. Its child colliders are the drop targets: it stays
/// active while hidden, so tools can always list them, but they are off until it shows.
/// </summary>
public class Plate : MonoBehaviour
{
    // Every tool that uses the plate sets it; a placed sprite always grows in before the callback.
    public bool showSetSpriteEffect = false;

    public event Action OnShowEnd;

    private bool m_isShowing = false;
    public bool isShowing
    {
        get { return m_isShowing; }
    }

    private bool m_isShowEnd = false;
    public bool isShowEnd
    {
        get { return m_isShowEnd; }
    }

    private Vector3 m_scale;
    private Tween m_tween;

    void Start()
    {
        m_scale = transform.localScale;
        transform.localScale = Vector3.zero;
        setCollidersEnable(false);
    }

    public void showPlate()
    {
        if (m_isShowing)
        {
            return;
        }
        m_isShowing = true;
        m_isShowEnd = false;
        setCollidersEnable(true);
        killTween();
        transform.localScale = Vector3.zero;
        m_tween = transform.DOScale(m_scale, 0.3f).SetEase(Ease.OutBack).OnComplete(() => {
            m_isShowEnd = true;
            if (OnShowEnd != null)
            {
                OnShowEnd();
            }
        });
    }

    public void hidePlate()
    {
        if (!m_isShowing)
        {
            return;
        }
        m_isShowing = false;
        m_isShowEnd = false;
        setCollidersEnable(false);
        killTween();
        m_tween = transform.DOScale(Vector3.zero, 0.2f).SetEase(Ease.InBack);
    }

    /// <summary>
    /// Lays the sprite on the plate, where it stays, and grows it in; then calls onDone.
    /// </summary>
    public void setSpriteInPlate(Sprite sprite, Action onDone)
    {
        GameObject go = new GameObject("sprite");
        Image img = go.AddComponent<Image>();
        img.sprite = sprite;
        img.raycastTarget = false;
        img.SetNativeSize();
        go.transform.SetParent(transform, false);
        go.transform.localScale = Vector3.zero;
        go.transform.DOScale(Vector3.one, 0.3f).SetEase(Ease.OutBack).OnComplete(() => {
            onDone();
        });
    }

    void setCollidersEnable(bool enable)
    {
        foreach (Collider2D col in GetComponentsInChildren<Collider2D>())
        {
            col.enabled = enable;
        }
    }

    void killTween()
    {
        if (m_tween != null)
        {
            m_tween.Kill();
            m_tween = null;
        }
    }
}
