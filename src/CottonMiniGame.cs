/*
 * Runs a pop-up mini game around one AlphaImgChangeTool child. Awake fades in the mask and scales
 * the pop-up open, and Start slides the tool's parent into place. onCottonFinish records success
 * and schedules Close. Close can come from the close button or from that scheduled Invoke, but the
 * _isClosing flag lets only the first call animate; _CallBack then receives whether the tool was
 * finished.
 */
using System;
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;

public class CottonMiniGame : MonoBehaviour
{
	protected Transform CloseBtn;

	protected Transform PopUp;

	protected Image Mask;

	private Transform _frontMask;

	public Action<bool> _CallBack;

	private Transform _Panel;

	private bool _finishConfirm;
	private bool _isClosing = false;

	/// <summary>
	/// Loads the prefab from a path built on projectPrivateSymbol, instantiates it and points its
	/// Canvas at the main camera; _CallBack lives on the component, so callers look it up on the
	/// returned object.
	/// </summary>
	public static GameObject ShowMiniGame()
	{
		UnityEngine.Object prefab = ResourcesLoader.loadResources(GameData.Instance.projectPrivateSymbol + "/prefab/CottonMiniGame");
		GameObject miniGame = UnityEngine.Object.Instantiate(prefab) as GameObject;
		miniGame.transform.GetComponent<Canvas>().worldCamera = Camera.main;
		return miniGame;
	}

	protected void Awake()
	{
		CloseBtn = base.transform.Find("PopUp/Close");
		Mask = base.transform.Find("Mask").GetComponent<Image>();
		PopUp = base.transform.Find("PopUp");
		if (PopUp)
		{
			// The pop-up starts at zero scale so the delayed tween below grows it from nothing;
			// OutBack overshoots slightly before settling at one.
			PopUp.localScale = Vector3.zero;
		}
		Color color = Mask.color;
		color.a = 0f;
		Mask.color = color;
		AudioManager.Instance.PlaySoundEffect(GameData.Instance.projectPrivateSymbol + "/UI/pop_up_open");
		Mask.DOFade(0.6f, 0.25f);
		if (PopUp)
		{
			PopUp.DOScale(Vector3.one, 0.3f).SetEase(Ease.OutBack).SetDelay(0.2f);
		}
	}

	protected virtual void OnEnable()
	{
		CloseBtn.GetComponent<UIButtonDown>().AddListener(Close);
	}

	protected virtual void OnDisable()
	{
		CloseBtn.GetComponent<UIButtonDown>().RemoveListener(Close);
	}

	private void Start()
	{
		_frontMask = base.transform.Find("frontMask");
		_Panel = base.transform.Find("PopUp/maskModel/Panel");
		AlphaImgChangeTool cottonTool = this.GetComponentInChildren<AlphaImgChangeTool>();
		cottonTool.transform.localScale = Vector3.one;
		// The parent slides to local x 0 over 0.6 s after a 0.5 s wait, so it arrives 1.1 s after
		// Start.
		cottonTool.transform.parent.DOLocalMoveX(0f, 0.6f).SetDelay(0.5f);
	}

	protected void showToolParticles(Vector3 pos)
	{
		GameObject particles = UnityEngine.Object.Instantiate(Resources.Load<GameObject>(GameData.Instance.projectPrivateSymbol + "/1toolstarUI"));
		particles.transform.SetParent(GameObject.Find("/Canvas").transform, false);
		particles.transform.position = pos;
		AudioManager.Instance.PlaySoundEffect(GameData.Instance.projectPrivateSymbol + "/UI/shiny");
	}

	public void onCottonFinish()
	{
		AlphaImgChangeTool cottonTool = this.GetComponentInChildren<AlphaImgChangeTool>();
		// The tool shrinks from 0.5 s to 1.0 s, which ends just before the Close invoked at 1.1 s
		// below.
		cottonTool.transform.DOScale(Vector3.zero, 0.5f).SetEase(Ease.InBack).SetDelay(0.5f);
		showToolParticles(Vector3.zero);
		// This is set before Close runs, so the callback reports true; closing first from the
		// button reports false.
		_finishConfirm = true;
		_frontMask.gameObject.SetActive(true);
		// Close is invoked by name, so renaming it silently breaks this delayed close.
		Invoke("Close", 1.1f);
	}

	protected virtual void Close()
	{
		if (_isClosing)
		{
			return;
		}
		_isClosing = true;
		AudioManager.Instance.PlaySoundEffect(GameData.Instance.projectPrivateSymbol + "/UI/pop_up_close");
		// Closing takes a 0.2 s delay plus a 0.3 s scale plus a 0.3 s fade, so the object is
		// destroyed and _CallBack fires about 0.8 s after the first call.
		PopUp.DOScale(Vector3.zero, 0.3f).SetEase(Ease.OutBack).SetDelay(0.2f)
			.OnComplete(delegate
			{
				Mask.DOFade(0f, 0.3f).OnComplete(delegate
				{
					UnityEngine.Object.Destroy(base.gameObject);
					if (_CallBack != null)
					{
						_CallBack(_finishConfirm);
					}
				});
			});
	}
}
