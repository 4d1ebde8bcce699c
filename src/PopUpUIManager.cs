/*
 * Base for animated pop-up dialogs. Show instantiates a prefab and stores a single callback. Awake
 * finds the Confirm, Cancel and Close buttons, the Mask and the PopUp panel, then fades the mask
 * in and scales the panel up. Close plays the reverse animation, destroys the dialog and then runs
 * the stored callback.
 */
using System;
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;

public class PopUpUIManager : UIManager
{
	public PopUpUIManager()
	{
	}

	/// <summary>
	/// The prefab root needs a Canvas, which is pointed at the main camera. The callback is static,
	/// so opening another pop-up before this one closes replaces it.
	/// </summary>
	protected static void Show(string resName, Action cb = null)
	{
		UnityEngine.Object prefab = ResourcesLoader.loadResources(resName);
		GameObject popup = UnityEngine.Object.Instantiate(prefab) as GameObject;
		popup.transform.GetComponent<Canvas>().worldCamera = Camera.main;
		PopUpUIManager._callBack = cb;
	}

	protected override void Awake()
	{
		base.Awake();
		this.ConfirmBtn = this._transform.Find("PopUp/Confirm");
		this.CancelBtn = this._transform.Find("PopUp/Cancel");
		this.CloseBtn = this._transform.Find("PopUp/Close");
		// The Mask is required, because its Image is read at once; the buttons and PopUp may be
		// missing.
		this.Mask = this._transform.Find("Mask").GetComponent<Image>();
		this.PopUp = this._transform.Find("PopUp");
		if (this.PopUp)
		{
			this.PopUp.localScale = Vector3.zero;
		}
		Color color = this.Mask.color;
		color.a = 0f;
		this.Mask.color = color;
		AudioManager.Instance.PlaySoundEffect(GameData.Instance.projectPrivateSymbol + "/UI/pop_up_open", 1f, 0f, true);
		// The mask fades to 0.6 alpha over 0.25 s. The panel waits 0.2 s, then grows from zero to
		// full size over 0.3 s with an overshoot.
		this.Mask.DOFade(0.6f, 0.25f);
		if (this.PopUp)
		{
			this.PopUp.DOScale(Vector3.one, 0.3f).SetEase(Ease.OutBack).SetDelay(0.2f);
		}
	}

	protected override void addListener()
	{
		this.onButtonClick(this.ConfirmBtn, this.Confrim, string.Empty, true);
		this.onButtonClick(this.CancelBtn, this.Cancel, string.Empty, true);
		this.onButtonClick(this.CloseBtn, this.Close, string.Empty, true);
	}

	protected override void removeListener()
	{
		this.removeButtonClick(this.ConfirmBtn, this.Confrim);
		this.removeButtonClick(this.CancelBtn, this.Cancel);
		this.removeButtonClick(this.CloseBtn, this.Close);
	}

	/// <summary>
	/// Confrim and Cancel default to Close, so all three buttons run the same callback unless a
	/// subclass overrides them.
	/// </summary>
	protected virtual void Confrim()
	{
		this.Close();
	}

	protected virtual void Cancel()
	{
		this.Close();
	}

	protected virtual void Close()
	{
		if (this._isClosing)
		{
			return;
		}
		this._isClosing = true;
		AudioManager.Instance.PlaySoundEffect(GameData.Instance.projectPrivateSymbol + "/UI/pop_up_close", 1f, 0f, true);
		// The panel waits 0.2 s and shrinks over 0.3 s, then the mask fades out over 0.3 s. That
		// is about 0.8 s in all before the object is destroyed and the callback runs.
		this.PopUp.DOScale(Vector3.zero, 0.3f).SetEase(Ease.OutBack).SetDelay(0.2f).OnComplete(delegate()
		{
			this.Mask.DOFade(0f, 0.3f).OnComplete(delegate()
			{
				UnityEngine.Object.Destroy(base.gameObject);
				if (PopUpUIManager._callBack != null)
				{
					PopUpUIManager._callBack();
				}
			});
		});
	}

	protected Transform ConfirmBtn;

	protected Transform CancelBtn;

	protected Transform CloseBtn;

	protected Transform PopUp;

	protected Image Mask;

	protected bool _isClosing;

	private static Action _callBack;
}
