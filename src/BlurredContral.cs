/*
 * Plays one of two Animator states after a given delay in seconds and, when either finish handler
 * runs, invokes _finishCallBack if it is set. Both handlers call that same field, so whatever
 * callback is assigned when an animation ends receives its completion.
 */
using UnityEngine;
using System.Collections;
using System;

public class BlurredContral : MonoBehaviour {
	public Action _finishCallBack;
	// Use this for initialization
	void Start () {
		
	}

	public void showBlurredAndClose(float delayTime){
		StartCoroutine (showblurredClose(delayTime));
	}
	IEnumerator showblurredClose(float delaytime){
		yield return new WaitForSeconds (delaytime);
		transform.GetComponent<Animator> ().Play ("showblurrdandclose");
	}
	public void openAndHideBlurred(float delayTime){
		StartCoroutine (openndideblurred(delayTime));
	}
	IEnumerator openndideblurred(float delaytime){
		yield return new WaitForSeconds (delaytime);
		transform.GetComponent<Animator> ().Play ("openandhideblurrd");
	}

	public void onshowblurredCloseFinish ()
	{
		if (_finishCallBack != null) {
			_finishCallBack ();
		}
	}
	public void onhideblurredopenFinish ()
	{
		if (_finishCallBack != null) {
			_finishCallBack ();
		}
	}
}
