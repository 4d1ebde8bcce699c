/*
 * Runs a pop-up painting mini game that hands its RenderTexturePainter child to _CallBack when
 * closed. Shortly after Start it locks every second LinePaintTool through the L3FilmUI on the
 * scene's Canvas. The first onToolend call swaps the close button's sprite and reveals the
 * ScribbleCleanTool. Close plays particles, shrinks the pop-up, calls back, then fades the mask
 * and destroys the object.
 */
using System;
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;

public class CupPaintMiniGame : MonoBehaviour
{
	protected Transform CloseBtn;

	protected Transform PopUp;

	protected Image Mask;

	public Action<RenderTexturePainter> _CallBack;

	private RenderTexturePainter _renderPainter;

	public Sprite _closeBtnDoneSpr;

	private bool _ischangeclosebtnspr;
	private bool _isClosing = false;

	public static GameObject ShowMiniGame()
	{
		UnityEngine.Object prefab = ResourcesLoader.loadResources(GameData.Instance.projectPrivateSymbol + "/prefab/CupPaintMiniGame");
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
		_renderPainter = this.GetComponentInChildren<RenderTexturePainter>();
		// setPenLockIcon is called 0.2 s later by name through Invoke, so renaming that method
		// silently stops the locking.
		Invoke("setPenLockIcon", 0.2f);
	}

	public void setPenLockIcon()
	{
		L3FilmUI component = GameObject.Find("Canvas").GetComponent<L3FilmUI>();
		LinePaintTool[] componentsInChildren = this.GetComponentsInChildren<LinePaintTool>();
		for (int i = 0; i < componentsInChildren.Length; i++)
		{
			// Only odd indices are locked, in GetComponentsInChildren order: with four tools,
			// those at 1 and 3 are locked while 0 and 2 stay free.
			if ((i & 1) == 1)
			{
				// Each tool's lock id comes from L3FilmUI and is passed on with the DECORATION
				// store type.
				string text = component.get2ndToolLockId(componentsInChildren[i]);
				component.lockTool(componentsInChildren[i], text, StoreManager.MiniStoreType.DECORATION);
			}
		}
	}

	public void onToolend()
	{
		// This guard makes the sprite swap and the reveal happen once, however many times
		// onToolend is called.
		if (!_ischangeclosebtnspr)
		{
			_ischangeclosebtnspr = true;
			// The button shrinks to zero, takes _closeBtnDoneSpr while invisible, then grows back,
			// so the swap is never seen mid-scale.
			CloseBtn.DOScale(Vector3.zero, 0.3f).SetEase(Ease.InBack).OnComplete(delegate
			{
				CloseBtn.GetComponent<Image>().sprite = _closeBtnDoneSpr;
				CloseBtn.DOScale(Vector3.one, 0.3f).SetEase(Ease.OutBack);
			});
			this.GetComponentInChildren<ScribbleCleanTool>().transform.DOScale(Vector3.one, 0.6f).SetEase(Ease.OutBack);
		}
	}

	protected void showToolParticles(Vector3 pos)
	{
		GameObject particles = UnityEngine.Object.Instantiate(Resources.Load<GameObject>(GameData.Instance.projectPrivateSymbol + "/1toolstarUI"));
		particles.transform.SetParent(GameObject.Find("/Canvas").transform, false);
		particles.transform.position = pos;
		AudioManager.Instance.PlaySoundEffect(GameData.Instance.projectPrivateSymbol + "/UI/shiny");
	}

	protected virtual void Close()
	{
		if (_isClosing)
		{
			return;
		}
		_isClosing = true;
		// Particles appear at the world origin under the Canvas on every close, whether it came
		// from the button or not.
		showToolParticles(Vector3.zero);
		AudioManager.Instance.PlaySoundEffect(GameData.Instance.projectPrivateSymbol + "/UI/pop_up_close");
		PopUp.DOScale(Vector3.zero, 0.3f).SetEase(Ease.OutBack).SetDelay(0.2f)
			.OnComplete(delegate
			{
				// The callback runs as soon as the pop-up has shrunk, before the mask fade and
				// before Destroy, so the receiver gets the painter while this object still exists.
				if (_CallBack != null)
				{
					_CallBack(_renderPainter);
				}
				Mask.DOFade(0f, 0.3f).OnComplete(delegate
				{
					UnityEngine.Object.Destroy(base.gameObject);
				});
			});
	}
}
