/*
 * Runs a pop-up mini game with a set of L5DragTool children. Start records each tool's starting
 * local position, then a coroutine gathers every tool to the centre and hides frontMask. When a
 * tool is reported hovered, it is tweened back to its recorded spot, marked finished and made
 * undraggable, and a counter rises. Once six have finished, the game closes itself and _CallBack
 * gets true; closing earlier through the button reports false.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;

public class CupMiniGame : MonoBehaviour
{
	protected Transform CloseBtn;

	protected Transform PopUp;

	protected Image Mask;

	private L5DragTool[] _dragtools;

	public Action<bool> _CallBack;

	private bool isfinishAll;
	private bool _isClosing = false;

	private int finishnum;

	/// <summary>
	/// Keyed by each tool found in Start; a tool missing from here makes the lookup in onToolHoverd
	/// throw KeyNotFoundException.
	/// </summary>
	private Dictionary<L5DragTool, Vector3> _toolsPos = new Dictionary<L5DragTool, Vector3>();

	public static GameObject ShowMiniGame()
	{
		UnityEngine.Object prefab = ResourcesLoader.loadResources(GameData.Instance.projectPrivateSymbol + "/prefab/CupMiniGame");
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
		// Positions are captured before backToolStation moves the tools, so they hold the places
		// the tools later return to.
		_dragtools = this.GetComponentsInChildren<L5DragTool>();
		for (int i = 0; i < _dragtools.Length; i++)
		{
			_toolsPos.Add(_dragtools[i], _dragtools[i].transform.localPosition);
		}
		StartCoroutine(startDropTool());
	}

	private IEnumerator startDropTool()
	{
		// At 1.5 s every tool begins its 1.6 s move to the centre; at 3.0 s frontMask is turned
		// off, just before that move ends at 3.1 s.
		yield return new WaitForSeconds(1.5f);
		backToolStation();
		yield return new WaitForSeconds(1.5f);
		base.transform.Find("frontMask").gameObject.SetActive(false);
	}

	private void backToolStation()
	{
		for (int i = 0; i < _dragtools.Length; i++)
		{
			// Each tool shrinks to 0.3 scale at its parent's origin while spinning; FastBeyond360
			// makes the 360 degrees a full turn rather than no change.
			_dragtools[i].transform.DOLocalMove(Vector3.zero, 1.6f);
			_dragtools[i].transform.DOScale(new Vector3(0.3f, 0.3f, 0.3f), 1.6f);
			_dragtools[i].transform.DOLocalRotate(new Vector3(0f, 0f, 360f), 1.6f, RotateMode.FastBeyond360);
		}
		AudioManager.Instance.PlaySoundEffect(GameData.Instance.projectPrivateSymbol + "/UI/cracking");
	}

	public void onTooldragBegan(L5DragTool tool)
	{
	}

	public void onToolHoverd(L5DragTool tool)
	{
		// Undoes the gather over 0.6 s: back to the recorded position, full scale and another full
		// spin.
		tool.transform.DOLocalMove(_toolsPos[tool], 0.6f).OnComplete(delegate
		{
			tool.finishTool();
			showToolParticles(Vector3.zero);
			// Disabling the drag component keeps a finished tool from being dragged again.
			tool.GetComponent<UGUIDrag>().enabled = false;
			finishnum++;
			// Each finished tool starts its own check; because of the _isClosing guard in Close,
			// only one of these checks actually closes the game.
			StartCoroutine(checkGalssFadeFinish());
		});
		tool.transform.DOScale(new Vector3(1f, 1f, 1f), 0.6f);
		tool.transform.DOLocalRotate(new Vector3(0f, 0f, 360f), 0.6f, RotateMode.FastBeyond360);
	}

	protected void showToolParticles(Vector3 pos)
	{
		GameObject particles = UnityEngine.Object.Instantiate(Resources.Load<GameObject>(GameData.Instance.projectPrivateSymbol + "/1toolstarUI"));
		// The particles are parented with worldPositionStays false, then placed at the given world
		// position; callers here pass the world origin.
		particles.transform.SetParent(GameObject.Find("/Canvas").transform, false);
		particles.transform.position = pos;
		AudioManager.Instance.PlaySoundEffect(GameData.Instance.projectPrivateSymbol + "/UI/shiny");
	}

	public void onTooldragEnd(L5DragTool tool)
	{
	}

	protected virtual void Close()
	{
		if (_isClosing)
		{
			return;
		}
		_isClosing = true;
		AudioManager.Instance.PlaySoundEffect(GameData.Instance.projectPrivateSymbol + "/UI/pop_up_close");
		// Close takes a 0.2 s delay, a 0.3 s scale and a 0.3 s fade before destroying the object
		// and reporting isfinishAll.
		PopUp.DOScale(Vector3.zero, 0.3f).SetEase(Ease.OutBack).SetDelay(0.2f)
			.OnComplete(delegate
			{
				Mask.DOFade(0f, 0.3f).OnComplete(delegate
				{
					UnityEngine.Object.Destroy(base.gameObject);
					if (_CallBack != null)
					{
						_CallBack(isfinishAll);
					}
				});
			});
	}

	private IEnumerator checkGalssFadeFinish()
	{
		// After 0.1 s the count is compared with 6. At 5, isfinishAll stays false and nothing else
		// happens; at 6 or more it becomes true and Close follows one second later.
		yield return new WaitForSeconds(0.1f);
		bool isfinish = true;
		if (finishnum >= 6)
		{
			isfinish = true;
		}
		else
		{
			isfinish = false;
		}
		isfinishAll = isfinish;
		if (isfinish)
		{
			yield return new WaitForSeconds(1f);
			Close();
		}
	}
}
