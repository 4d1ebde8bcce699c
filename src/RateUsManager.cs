/*
 * Rate-the-app popup. Confirming opens the rating flow through the internal SDK and sets
 * touchedRateUs in GameData; cancelling takes two taps.
 */
using System;
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;

public class RateUsManager : PopUpUIManager
{
	public GameObject _text;
	public GameObject _Cancel;
	private int _cancelClickTime = 0;

	public static void Show()
	{
		Show(GameData.Instance.projectPrivateSymbol + "/RateUs");
	}

	public static void Show(Action cb)
	{
		Show(GameData.Instance.projectPrivateSymbol + "/RateUs", cb);
	}

	protected override void Confrim()
	{
		PluginManager.Instance.internalSDk.rateUs();
		GameData.Instance.touchedRateUs = true;
		base.Confrim();
	}
	/// <summary>
	/// The first tap swaps the cancel button and the message for second images loaded
	/// asynchronously, and the second tap closes. The counter belongs to the instance, so each new
	/// popup starts at zero.
	/// </summary>
	protected override void Cancel()
	{
		_cancelClickTime++;
		if (_cancelClickTime == 1)
		{
			ResourcesLoader.Instance.loadStreamingAssets<Sprite>(GameData.Instance.projectPrivateSymbol + "/RateUs/btn_notnow", delegate(UnityEngine.Object asset)
			{
				_Cancel.GetComponent<Image>().sprite = asset as Sprite;
			});

			ResourcesLoader.Instance.loadStreamingAssets<Sprite>(GameData.Instance.projectPrivateSymbol + "/RateUs/text2", delegate(UnityEngine.Object asset)
			{
				_text.GetComponent<Image>().sprite = asset as Sprite;
			});
		}
		if (_cancelClickTime == 2)
		{
			Close();
		}

	}

}
