/*
 * Shows a shared confirm popup whose text image is chosen by a type number, and runs an optional
 * action on confirm.
 */
using System;
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;


public class PopCommManager : PopUpUIManager
{
	private Transform _background;

	private static bool _isShowing = false;

	private static int s_showType;

	private static Action _callBack;

	/// <summary>
	/// _isShowing is static and cleared only in Close, so while one popup is open, further Show
	/// calls are ignored. The type is stored statically for Awake to read when the popup is built.
	/// </summary>
	public static void Show(int type)
	{
		if (_isShowing)
			return;

		_isShowing = true;
		s_showType = type;
		_callBack = null;
		Show(GameData.Instance.projectPrivateSymbol + "/PopupComm");
	}

	public static void Show(int type, Action cb)
	{
		if (_isShowing)
			return;
		
		_isShowing = true;
		s_showType = type;
		Show(GameData.Instance.projectPrivateSymbol + "/PopupComm");
		_callBack = cb ;
	}

	protected override void Awake()
	{
		base.Awake();
		_background = _transform.Find("PopUp/Text");
		// Type 2, for example, loads the sprite path ending in /Popup/text2. The image fades in
		// once the sprite arrives.
		string spritePath = string.Format(GameData.Instance.projectPrivateSymbol + "/Popup/text{0}",s_showType);
		ResourcesLoader.Instance.loadStreamingAssets<Sprite>(spritePath, delegate(UnityEngine.Object asset)
		{
			_background.GetComponent<Image>().sprite = asset as Sprite;
			_background.GetComponent<Image>().DOFade(1f, 0.32f);
		});

	}

	protected override void Confrim()
	{
		if (_isClosing)
			return;
		base.Confrim();
		if (_callBack != null)
			_callBack();

	}
	protected override void Close()
	{
		_isShowing = false;
		base.Close();
	}
}
