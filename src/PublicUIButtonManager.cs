/*
 * Wires a scene's shared home, store and mute buttons. Home asks for confirmation before loading
 * the Home scene, and mute is saved in GameData and applied to AudioManager's volume.
 */
using UnityEngine;
using DG.Tweening;

public class PublicUIButtonManager : MonoBehaviour {

	
	public Transform _BtnHome;
	public Transform _BtnStore;
	public Transform _BtnMusic;
	public Transform _musicOnImg;
	public Transform _musicOffImg;
	public bool _isMusicOn = true;

	static System.Action nd;

	void Awake()
	{
		_musicOnImg = _BtnMusic.Find("music_on");
		_musicOffImg = _BtnMusic.Find("music_off");
	}

	/// <summary>
	/// Only the icon that matches the saved audio setting is switched on here; the other icon is
	/// left as it is.
	/// </summary>
	void Start () {
		//设置静音图标
		if(GameData.Instance.AudioOn)
		{
			_musicOnImg.gameObject.SetActive(true);
			_isMusicOn = true;
		}else{
			_musicOffImg.gameObject.SetActive(true);
			_isMusicOn = false;
		}
	}

	/// <summary>
	/// The three handlers are removed again in OnDisable, so enabling the panel again does not add
	/// them twice.
	/// </summary>
	void OnEnable()
	{
		_BtnHome.GetComponent<UIButtonDown>().AddListener(homeUITouch);//主界面
		_BtnStore.GetComponent<UIButtonDown>().AddListener(storeUITouch);//商店
		_BtnMusic.GetComponent<UIButtonDown>().AddListener(musicUITouch);//静音
	}

	void OnDisable()
	{
		_BtnHome.GetComponent<UIButtonDown>().RemoveListener(homeUITouch);//主界面
		_BtnStore.GetComponent<UIButtonDown>().RemoveListener(storeUITouch);//商店
		_BtnMusic.GetComponent<UIButtonDown>().RemoveListener(musicUITouch);//静音
	}

	// 主界面
	private void homeUITouch()
	{
		PopCommManager.Show(2, () =>
		{
			MySceneManager.Instance.replaceSceneNoAds("Home",true,0.3f);
		});
	}

	// 商店
	private void storeUITouch()
	{
		StoreManager.ShowStore();
	}

	// 静音
	private void musicUITouch()
	{
		// The same flag drives the saved setting, the volume (0 or 1) and which icon is active, so
		// the three stay in step.
		if(_isMusicOn)//切换静音
		{
			_isMusicOn = false;
			GameData.Instance.setAudioOn (_isMusicOn);
			AudioManager.Instance.volume = 0;
		}else{
			_isMusicOn = true;
			GameData.Instance.setAudioOn (_isMusicOn);
			AudioManager.Instance.volume = 1;
		}
		_musicOnImg.gameObject.SetActive(_isMusicOn);
		_musicOffImg.gameObject.SetActive(!_isMusicOn);
	}
}
