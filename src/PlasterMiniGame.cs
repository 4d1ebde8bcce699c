/*
 * Runs a two-phase plaster mini game in a pop-up that opens and closes with the same mask and
 * scale animations as the other mini games. In the first phase two covers report through
 * onPlasterCoverFinish; after both, the shared counter resets and handIn animates a hand into
 * place. In the second phase two plasters report through onPlaster; after both, the front mask
 * appears and Close runs after a delay. Close runs only once, destroys the object and passes
 * _CallBack whether both phases were completed.
 */
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;
using System;

public class PlasterMiniGame : MonoBehaviour
{
	protected Transform CloseBtn;
	protected Transform PopUp;
	protected Image Mask;
	private Transform _frontMask;
	public Action<bool> _CallBack;
	private Transform _Panel;
	private PlasterCover _Rcover;
	private PlasterFold _plaster_r;
	private PlasterFold _plaster_l;
	/// <summary>
	/// Counts completed pieces in the current phase; it reaches 2 once per phase and is reset
	/// between the cover phase and the plaster phase.
	/// </summary>
	private int _finishnum = 0;
	private Transform _hand;
	private bool _finishConfirm = false;
	private bool _isClosing = false;
		
	public static GameObject ShowMiniGame()
	{
		UnityEngine.Object loadPrefab = ResourcesLoader.loadResources (GameData.Instance.projectPrivateSymbol+"/prefab/PlasterMiniGame");
		GameObject mini_game = Instantiate (loadPrefab) as GameObject;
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
		// The right plaster component is taken from the right cover's parent, so the cover must
		// stay a direct child of plaster_r.
		_Rcover = _Panel.Find("Plasters/plaster_r/Rcover").GetComponent<PlasterCover>();
		_plaster_r = _Rcover.transform.parent.GetComponent<PlasterFold>();
		_plaster_l = _Panel.Find("Plasters/plaster_l").GetComponent<PlasterFold>();
	}

	protected void showToolParticles(Vector3 pos)
	{
		GameObject go = Instantiate(Resources.Load<GameObject>(GameData.Instance.projectPrivateSymbol+"/1toolstarUI"));
		go.transform.SetParent(GameObject.Find("/Canvas").transform,false);
		go.transform.position = pos;
		
		AudioManager.Instance.PlaySoundEffect(GameData.Instance.projectPrivateSymbol+"/UI/shiny");
	}

	public void onPlasterCoverFinish(PlasterCover plascover)
	{
		// If the left cover finishes first (counter still 0), the right cover shows its fingertip
		// hint; finishing the right one first shows no hint.
		if(plascover.name == "Lcover" && _finishnum < 1)
		{
			_Rcover.showfingertips();
		}

		showToolParticles(Vector3.zero);

		_finishnum ++;
		// For example, Lcover makes the counter 1, then Rcover makes it 2, which resets it to 0
		// and starts handIn so the plaster phase counts from zero.
		if(_finishnum >= 2)
		{
			_finishnum = 0;
			handIn();
		}
	}

	private void handIn()
	{
		if(_hand == null) _hand = transform.Find("PopUp/maskModel/Panel/HandPath/Hand");
		// The hand starts at 1.3 scale and shrinks to 1 over 0.25s after 0.42s, while its parent
		// path moves to the local origin over 0.67s; PlasterFold.SetCancheck is called only when
		// the shrink ends.
		_hand.localScale = new Vector3(1.3F,1.3F,1.3F);
		_hand.parent.DOLocalMove(Vector3.zero,0.67F);
		_hand.DOScale(Vector3.one,0.25f).SetDelay(0.42f).OnComplete(()=>{
			PlasterFold.SetCancheck();
		});
		
		_plaster_l.showfingertipsleft();
	}

	public void onPlaster(PlasterFold plastfold)
	{
		// Same hint rule as the covers: finishing plaster_l first shows the hint on plaster_r.
		if(plastfold.name == "plaster_l" && _finishnum < 1)
		{
			_plaster_r.showfingertips();
		}

		showToolParticles(Vector3.zero);

		_finishnum ++;
		// The second plaster completes the game; the counter is not reset here because the pop-up
		// closes 1.3s later.
		if(_finishnum >= 2)
		{
			_frontMask.gameObject.SetActive(true);
			_finishConfirm = true;
			Invoke("Close",1.3f);
		}
	}
	
	protected virtual void Close()
	{
		if (_isClosing)
		{
			return;
		}
		_isClosing = true;
		AudioManager.Instance.PlaySoundEffect(GameData.Instance.projectPrivateSymbol + "/UI/pop_up_close");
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
