/*
 * Fades the child sprite out over a fixed 600 frames (frames, not seconds) once startHideFacepack
 * is called, and mirrors the count on a progress bar. When the count is reached it runs the
 * caller's callback, clears the sprite, hides the bar and disables itself. Start must have found
 * the child SpriteRenderer before startHideFacepack reads its color.
 */
using UnityEngine;

public class FacePackHide : MonoBehaviour {
	SpriteRenderer _childSpr;
	bool _isstartHide = false;
	int _allfinish = 600;
	ProgressBar _proBar;
	int _frameCount = 0;
	System.Action _callback;
	Color _color;
	// Use this for initialization
	void Start () {
		_childSpr = this.GetComponentInChildren<SpriteRenderer> ();
	}
	public void startHideFacepack(System.Action callback){
		_callback = callback;
		_proBar = ProgressBar.AddBarToScene ();
		if(_proBar != null){
			_proBar.showProgress ();
			_proBar.SetPersent (0);
		}
		_isstartHide = true;
		_color = _childSpr.color;
	}
	
	// Update is called once per frame
	void Update () {
		if (_isstartHide) {
			_frameCount ++;
			if(_frameCount >= _allfinish){
				if(_callback !=null){
					_callback();
				}
				_isstartHide = false;
				_frameCount = 0;
				if(_proBar != null) _proBar.SetPersent (100);
				_childSpr.sprite = null;
				if(_proBar != null) _proBar.hideProgress (0.3f);

				this.enabled = false;
			}else{
				if(_proBar != null) _proBar.SetPersent (0);
				// Alpha falls linearly with the count: at _frameCount 300 it is 1 - 300/600 = 0.5.
				_color.a = 1-_frameCount/600f;
				_childSpr.color = _color;
				// Integer division maps the 600-frame count onto 0–100 percent, so frame 300 shows
				// 50.
				if(_proBar != null) _proBar.SetPersent (_frameCount/6);
			}
		}
	}
}
