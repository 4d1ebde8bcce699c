/*
 * A plaster strip the player swipes to fold once the shared static flag is set through
 * SetCancheck. plaster_l needs a rightward drag of more than 50 pixels, any other name a leftward
 * one. The strip then shrinks to x scale 0.26 and fires onEnd. Next it grows the matching
 * Back/plastb_1 or plastb_2 under its grandparent to full x scale and destroys itself.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.EventSystems;
using DG.Tweening;
using UnityEngine.Events;

public class PlasterFold : MonoBehaviour, IPointerDownHandler, IPointerUpHandler {

	/// <summary>
	/// The flag is static and shared by both plasters; each newly opened pop-up clears it in Start.
	/// </summary>
	public static void SetCancheck(){
		_iscancheck = true;
	}

	static bool _iscancheck = false;
	private Vector3 _beganPos;
	private bool isplaying;
	[SerializeField]
	protected UnityEvent m_OnEnd = new UnityEvent();
	public UnityEvent onEnd{ get{ return m_OnEnd; } }

	private FingerTips m_fingerTips;


	void Start(){
		// Because the flag is static, SetCancheck must be called after the Start of every strip,
		// or a later Start resets it.
		_iscancheck = false;
		StartCoroutine (showFingerTip());
	}
	
	IEnumerator showFingerTip(){
		yield return new WaitForSeconds (0.9f);
	}

	public void showfingertipsleft()
	{
		if (transform.name == "plaster_l") {
			// The hint is parented four levels up rather than under the strip.
			m_fingerTips = FingerTips.Create(transform.parent.parent.parent.parent);
			Vector3 startPos = transform.position + new Vector3(-0.8f,-0.7f,0f);
			Vector3 endPos = transform.position + new Vector3(0.3f,-0.7f,0f);
			m_fingerTips.showTips(startPos, endPos, 1f, -1);
		}
	}
	public void showfingertips()
	{
		if (transform.name == "plaster_l") {
			m_fingerTips = FingerTips.Create(transform.parent.parent.parent.parent);
			Vector3 startPos = transform.position + new Vector3(-0.8f,-0.7f,0f);
			Vector3 endPos = transform.position + new Vector3(0.3f,-0.7f,0f);
			m_fingerTips.showTips(startPos, endPos, 1f, -1);
		} else if (transform.name == "plaster_r") {
			m_fingerTips = FingerTips.Create(transform.parent.parent.parent.parent);
			// plaster_r's hint mirrors plaster_l's, starting 0.8 right of the strip and ending 0.3
			// left of it.
			Vector3 startPos = transform.position + new Vector3(0.8f,-0.7f,0f);
			Vector3 endPos = transform.position + new Vector3(-0.3f,-0.7f,0f);
			m_fingerTips.showTips(startPos, endPos, 1f, -1);
		}
	}

	public void OnPointerDown (PointerEventData eventData)
	{
		_beganPos = eventData.position;
	}
	
	public void OnPointerUp (PointerEventData eventData)
	{
		// The hint is removed on every release, including while swipes are still blocked by the
		// flag.
		if (m_fingerTips != null) {
			Destroy (m_fingerTips.gameObject);
			m_fingerTips = null;
		}
		if (_iscancheck) {
			if (transform.name == "plaster_l") {
				// Example: down at x 200 and up at x 270 gives 70, so the strip folds. A release
				// at x 240 gives only 40 and leaves isplaying false for another try.
				if(eventData.position.x-_beganPos.x > 50f && (!isplaying)){
					isplaying = true;
					AudioManager.Instance.PlaySoundEffect(GameData.Instance.projectPrivateSymbol+"/Tools/blusher_use", 1f, 0f, true);
					transform.DOScaleX (0.26f,0.5f).OnComplete (()=>{
						// onEnd fires when the shrink ends, before the back piece finishes growing
						// and before this object is destroyed.
						m_OnEnd.Invoke();
						transform.parent.parent.Find("Back/plastb_1").DOScaleX(1f,0.4f).OnComplete(()=>{Destroy(gameObject);});});
				}
			} else {
				if(_beganPos.x-eventData.position.x > 50f && (!isplaying)){
					isplaying = true;
					AudioManager.Instance.PlaySoundEffect(GameData.Instance.projectPrivateSymbol+"/Tools/blusher_use", 1f, 0f, true);
					transform.DOScaleX(0.26f,0.5f).OnComplete (()=>{
						m_OnEnd.Invoke();
						transform.parent.parent.Find("Back/plastb_2").DOScaleX(1f,0.4f).OnComplete(()=>{Destroy(gameObject);});});
				}
			}
		}
	}
}
