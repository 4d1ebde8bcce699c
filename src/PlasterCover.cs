/*
 * A cover the player swipes away. Pointer down stores the screen position, and pointer up compares
 * it with the release. A name starting with L needs a leftward drag of more than 50 pixels, any
 * other name a rightward one. The cover then flips its x scale, slides 300 units sideways, fires
 * onEnd and destroys itself.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.EventSystems;
using DG.Tweening;
using UnityEngine.Events;

public class PlasterCover : MonoBehaviour, IPointerDownHandler, IPointerUpHandler{
	private Vector3 _beganPos;
	/// <summary>
	/// Set by the first accepted swipe so further swipes during the tweens start nothing.
	/// </summary>
	private bool isplaying;
	[SerializeField]
	protected UnityEvent m_OnEnd = new UnityEvent();
	public UnityEvent onEnd{ get { return m_OnEnd; } }

	private FingerTips m_fingerTips;

	void Start(){
		StartCoroutine (showFingerTip());
	}

	IEnumerator showFingerTip(){
		yield return new WaitForSeconds (0.9f);
		// Only Lcover gets this hint. It moves from 0.6 right to 0.3 left of the cover, 0.5 below
		// it.
		showfingertipsleft();
	}

	public void showfingertipsleft()
	{
		if (transform.name == "Lcover") {
			m_fingerTips = FingerTips.Create(transform);
			Vector3 startPos = transform.position + new Vector3(0.6f,-0.5f,0f);
			Vector3 endPos = transform.position + new Vector3(-0.3f,-0.5f,0f);
			m_fingerTips.showTips(startPos, endPos, 1f, -1);
		}
	}
	public void showfingertips()
	{
		if (transform.name == "Lcover") {
			m_fingerTips = FingerTips.Create(transform);
			Vector3 startPos = transform.position + new Vector3(0.6f,-0.5f,0f);
			Vector3 endPos = transform.position + new Vector3(-0.3f,-0.5f,0f);
			m_fingerTips.showTips(startPos, endPos, 1f, -1);
		} else if (transform.name == "Rcover") {
			m_fingerTips = FingerTips.Create(transform);
			Vector3 startPos = transform.position + new Vector3(-0.6f,-0.5f,0f);
			Vector3 endPos = transform.position + new Vector3(0.3f,-0.5f,0f);
			m_fingerTips.showTips(startPos, endPos, 1f, -1);
		}
	}

	public void OnPointerDown (PointerEventData eventData)
	{
		_beganPos = eventData.position;
	}
	
	public void OnPointerUp (PointerEventData eventData)
	{
		// Any release removes the hint, even one too short to count as a swipe.
		if (m_fingerTips != null) {
			Destroy (m_fingerTips.gameObject);
			m_fingerTips = null;
		}
		if (transform.name.StartsWith ("L")) {
			// Example: down at x 400 and up at x 320 gives 80, above 50, so the cover flips to x
			// scale -1 over 0.78 s and then moves to local x -300.
			if(_beganPos.x-eventData.position.x > 50f && (!isplaying)){
				isplaying = true;
				AudioManager.Instance.PlaySoundEffect(GameData.Instance.projectPrivateSymbol+"/Tools/blusher_use", 1f, 0f, true);
				transform.DOScaleX (-1f,0.78f).OnComplete (() => {
					transform.DOLocalMoveX (-300, 0.4f).OnComplete (finishd);});
			}
		} else {
			if(eventData.position.x-_beganPos.x > 50f && (!isplaying)){
				isplaying = true;
				AudioManager.Instance.PlaySoundEffect(GameData.Instance.projectPrivateSymbol+"/Tools/blusher_use", 1f, 0f, true);
				transform.DOScaleX(1f,0.78f).OnComplete(()=>{
					transform.DOLocalMoveX(300,0.4f).OnComplete(finishd);});
			}
		}
	}
	void finishd(){
		m_OnEnd.Invoke();
		Destroy(gameObject);
	}
}
