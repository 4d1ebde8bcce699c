/*
 * Runs a pop-up mini game that fades in a dimming mask, scales its panel open, and on close
 * reverses both before destroying itself and reporting through _CallBack whether the tool step was
 * finished. ShowMiniGame creates the instance; Awake plays the opening animation; the close button
 * and ontoolFinish both lead to Close, which runs only once.
 */
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;
using System;

public class ClipMiniGame : MonoBehaviour
{
	protected Transform CloseBtn;
	protected Transform PopUp;
	protected Image Mask;
	private Transform _frontMask;
	public Action<bool> _CallBack;
	private Transform _Panel;
	private bool _finishConfirm = false;
	private bool _isClosing = false;

	private int handdire = 1;
	/// <summary>
	/// Only 1 or -1 is stored; any other value is ignored, so the panel is either normal or
	/// mirrored horizontally through its x scale.
	/// </summary>
	public int handDirection
	{
		get{return handdire;}
		set{
			if(value == 1 || value == -1)
			{
				handdire = value;
				// The setter can run before Start has cached the panel, so the panel is looked up
				// here when needed.
				if(_Panel == null) _Panel = transform.Find("PopUp/maskModel/Panel");
				_Panel.localScale = new Vector3((float)handdire,1,1);
			}
		}
	}
	
	public static GameObject ShowMiniGame()
	{
		UnityEngine.Object loadPrefab = ResourcesLoader.loadResources (GameData.Instance.projectPrivateSymbol+"/prefab/ClipMiniGame");
		GameObject mini_game = Instantiate (loadPrefab) as GameObject;
		// Points the prefab's Canvas at the main camera so its UI renders against that camera.
		mini_game.transform.GetComponent<Canvas>().worldCamera = Camera.main;
		return mini_game;
	}
	
	protected void Awake()
	{
		CloseBtn = transform.Find("PopUp/Close");
		
		Mask = transform.Find("Mask").GetComponent<Image>();
		
		PopUp = transform.Find("PopUp");
		if(PopUp)
		{
			PopUp.localScale = Vector3.zero;
		}
		
		// The mask starts fully transparent and fades to 0.6 alpha over 0.25s, while the pop-up
		// grows from zero scale after a 0.2s delay.
		Color color = Mask.color;
		color.a = 0;
		Mask.color = color;
		
		AudioManager.Instance.PlaySoundEffect(GameData.Instance.projectPrivateSymbol + "/UI/pop_up_open");
		Mask.DOFade(0.6f,0.25f);
		if(PopUp)
		{
			PopUp.DOScale(Vector3.one,0.3f).SetEase(Ease.OutBack).SetDelay(0.2f);
		}
	}
	
	protected virtual void OnEnable ()
	{
		CloseBtn.GetComponent<UIButtonDown>().AddListener (Close);
	}
	
	protected virtual void OnDisable()
	{
		CloseBtn.GetComponent<UIButtonDown>().RemoveListener (Close);
	}
	
	private void Start()
	{
		_frontMask = transform.Find("frontMask");
		_Panel = transform.Find("PopUp/maskModel/Panel");
	}
	
	protected void showToolParticles(Vector3 pos)
	{
		GameObject go = Instantiate(Resources.Load<GameObject>(GameData.Instance.projectPrivateSymbol + "/1toolstarUI"));
		go.transform.SetParent(GameObject.Find("/Canvas").transform,false);
		go.transform.position = pos;
		
		AudioManager.Instance.PlaySoundEffect(GameData.Instance.projectPrivateSymbol + "/UI/shiny");
	}

	public void onhover()
	{
	}

	public void ontoolFinish()
	{
		showToolParticles(Vector3.zero);
		_frontMask.gameObject.SetActive(true);
		_finishConfirm = true;
		// The 1.6s delay leaves time for the particles before the pop-up closes; _finishConfirm is
		// already true, so the callback reports success.
		Invoke("Close",1.6f);
	}
	
	protected virtual void Close()
	{
		// Guards against a second close from both the button and the delayed Invoke, which would
		// start the animations and the callback twice.
		if (_isClosing)
		{
			return;
		}
		_isClosing = true;
		AudioManager.Instance.PlaySoundEffect(GameData.Instance.projectPrivateSymbol + "/UI/pop_up_close");
		// The steps run in order: shrink the pop-up, then fade the mask, then destroy the object
		// and pass the finish flag to the callback, false if closed by the button first.
		PopUp.DOScale(Vector3.zero,0.3f).SetEase(Ease.OutBack).SetDelay(0.2f).OnComplete(()=>{
			Mask.DOFade(0f,0.3f).OnComplete(()=>{
				Destroy(this.gameObject);
				if(_CallBack != null)
				{
					_CallBack(_finishConfirm);		
				}
			});
		});
	}
	
}
