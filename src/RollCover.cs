/*
 * A cover that the player swipes upward to remove. A finger hint appears 0.9 s after Start. An
 * upward drag of more than 50 pixels sends the cover flying off with a sound and a full spin, then
 * fires onEnd and destroys it.
 */
using System.Collections;
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Events;
using UnityEngine.EventSystems;

public class RollCover : MonoBehaviour, IPointerUpHandler , IPointerDownHandler {
    [SerializeField]
    protected UnityEvent m_OnEnd = new UnityEvent();

    public UnityEvent onEnd
    {
        get { return m_OnEnd; }
    }
    private Vector3 _beganPos;
    private bool isplaying;
    private FingerTips m_fingerTips;
    void Start () {
        this.StartCoroutine(showFingerTip());
    }
    IEnumerator showFingerTip () {
        yield return new WaitForSeconds(0.9f);
        showfingertips();
    }
    public void showfingertips() {
        m_fingerTips = FingerTips.Create(this.transform);
        Vector3 firstPos = this.transform.position + new Vector3(0, -0.6f, 0);
        Vector3 secondPos = this.transform.position + new Vector3(0, 1.2f, 0);
        m_fingerTips.showTips(firstPos, secondPos, 1.0f, -1);
    }
    public void OnPointerDown(PointerEventData eventData)
    {
        _beganPos = eventData.position;
    }

    public void OnPointerUp(PointerEventData eventData)
    {
        // Any release removes the hint, even a drag too short to count, and nothing here shows it
        // again.
        if (m_fingerTips != null)
        {
            Destroy(m_fingerTips.gameObject);
            m_fingerTips = null;
        }
        // Positions are screen pixels: pressing at y 100 and releasing at y 160 gives 60, which
        // counts. isplaying makes later swipes do nothing while the cover is flying.
        if(eventData.position.y - _beganPos.y > 50f && !isplaying) {
            isplaying = true;
            AudioManager.Instance.PlaySoundEffect(GameData.Instance.projectPrivateSymbol + "/Tools/blusher_use");
            this.transform.DOLocalMove(this.transform.localPosition + new Vector3(300, 300, 0), 0.5f).OnComplete(finishd);
            this.transform.DOLocalRotate(new Vector3(0, 0, 360), 0.5f, RotateMode.FastBeyond360);
        }
    }
    private void finishd() {
        m_OnEnd.Invoke();
        GameObject.Destroy(this.gameObject);
    }
}
