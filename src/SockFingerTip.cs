/*
 * Shows a pulsing finger hint beside its object 0.9 s after Start, unless _isshowfingerTip is
 * false by then. destoryFingerTip removes the hint and clears that flag, so the delayed show is
 * skipped.
 */
using System.Collections;
using System.Collections.Generic;
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Events;
using UnityEngine.EventSystems;
public class SockFingerTip : MonoBehaviour
{
	private FingerTips m_fingerTips;

	public bool _isshowfingerTip = true;
	// Use this for initialization
	void Start ()
	{
		this.StartCoroutine(deshowFingerTip());
	}
	
	IEnumerator deshowFingerTip () {
		yield return new WaitForSeconds(0.9f);
		if(_isshowfingerTip) {
			showfingertips();
		}
	}
	public void showfingertips() {
		// Creates at most one hint, so repeated calls do not stack them.
		if(m_fingerTips == null) {
			m_fingerTips = FingerTips.Create(this.transform.parent);
			Vector3 firstPos = this.transform.position + new Vector3(0.3f, -0.3f, 0);
			m_fingerTips.showScale(firstPos, new Vector3(0.6f, 0.6f, 1.0f), new Vector3(0.8f, 0.8f, 1.0f), 0.5f, -1);
		}
	}
	public void destoryFingerTip() {
		_isshowfingerTip = false;
		if (m_fingerTips != null)
		{
			Destroy(m_fingerTips.gameObject);
			m_fingerTips = null;
		}
	}
}
