/*
 * Turns a leftward swipe on the roll into the onMoveRoll event, but only after setIsCanRoll(true).
 * Each counted swipe also hides the smRoll_2 image for 0.2 s.
 */
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Events;
using UnityEngine.EventSystems;

public class SmellyRoll : MonoBehaviour , IPointerUpHandler , IPointerDownHandler 
{
	[SerializeField]
	protected UnityEvent m_OnMoveRoll = new UnityEvent();

	public UnityEvent onMoveRoll
	{
		get { return m_OnMoveRoll; }
	}
	private Vector3 _beganPos;
	private bool isplaying;
	private bool _iscanroll;
	private FingerTips m_fingerTips;
	private Image _smRoll_2;
	public void setIsCanRoll(bool isrol) {
		_iscanroll = isrol;
	}
	void Start () {
		_smRoll_2 = this.transform.Find("smRoll_2").GetComponent<Image>();
	}
	public void showfingertips() {
		// The hint is parented three levels up and sweeps from the right of the roll to its left,
		// matching the swipe it asks for.
		m_fingerTips = FingerTips.Create(this.transform.parent.parent.parent);
		Vector3 firstPos = this.transform.position + new Vector3(0.6f, -0.6f, 0);
		Vector3 secondPos = this.transform.position + new Vector3(-0.6f, -0.6f, 0);
		m_fingerTips.showTips(firstPos, secondPos, 1.0f, -1);
	}
	public void destoryFingerTip() {
		if (m_fingerTips != null)
		{
			Destroy(m_fingerTips.gameObject);
			m_fingerTips = null;
		}
	}
	public void OnPointerDown(PointerEventData eventData)
	{
		if(_iscanroll) {
			_beganPos = eventData.position;
		}
	}

	public void OnPointerUp(PointerEventData eventData)
	{
		if(_iscanroll) {
			// A leftward swipe means x fell by more than 50 pixels: pressing at x 300 and
			// releasing at x 240 gives 60.
			if(_beganPos.x - eventData.position.x > 50) {
				m_OnMoveRoll.Invoke();
				// While the image is disabled this check fails, so repeated swipes within 0.2 s
				// schedule no second reset.
				if(_smRoll_2.isActiveAndEnabled) {
					_smRoll_2.enabled = false;
					Invoke("resetSmRoll2", 0.2f);
				}
			}
		}
	}
	public void resetSmRoll2() {
		_smRoll_2.enabled = true;
	}
}
