using UnityEngine;
using UnityEngine.Events;
using UnityEngine.EventSystems;

/// <summary>
/// Makes a sprite tappable: while enabled, a tap raises onTouch.
/// </summary>
public class SpriteTouch : MonoBehaviour, IPointerClickHandler
{
    [SerializeField]
    private UnityEvent m_onTouch = new UnityEvent();
    public UnityEvent onTouch
    {
        get { return m_onTouch; }
    }

    public void OnPointerClick(PointerEventData eventData)
    {
        m_onTouch.Invoke();
    }
}
