/*
 * Pops up a mini game in which the player swipes a SmellyRoll child three times, raising _smOut a
 * step each time. The game then closes itself and reports through _CallBack whether it was
 * completed. Awake runs the open animation, OnEnable binds the close button and Start looks up
 * child nodes. onRollCoverMoved turns rolling on, and onRollS counts the rolls. Close plays the
 * closing animation once, then destroys the object and calls back.
 */
using System;
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;

public class SmellyMiniGame : MonoBehaviour
{
    /// <summary>
    /// 关闭按钮，继承自BaseMiniGame的子类会自动绑定关闭按钮
    /// </summary>
    protected Transform CloseBtn;
    /// <summary>
    /// 弹出窗，继承自BaseMiniGame的子类会自动寻找名为PopUp的节点绑定弹出动画
    /// </summary>
    protected Transform PopUp;
    /// <summary>
    /// 遮罩，继承自BaseMiniGame的子类会自动寻找名为Mask的节点绑定弹出动画
    /// </summary>
    protected Image Mask;
	private Transform _frontMask;
    /// <summary>
    /// 游戏结束的回调
    /// </summary>
    public System.Action<bool> _CallBack;

	private Transform _Panel;
	private SmellyRoll _smRolls;

	private int finishNum;
	private bool _isplaying;
	public Transform _smOut;
    private bool _finishConfirm;
    private bool _isClosing = false;

    /// <summary>
    /// Loads and instantiates the prefab and gives its Canvas the main camera. The instance is
    /// returned so the caller can reach its components.
    /// </summary>
    public static GameObject ShowMiniGame()
    {
		UnityEngine.Object prefab = ResourcesLoader.loadResources(GameData.Instance.projectPrivateSymbol + "/prefab/SmellyMiniGame");
		GameObject instance = GameObject.Instantiate(prefab) as GameObject;
        instance.transform.GetComponent<Canvas>().worldCamera = Camera.main;
        return instance;
    }

    protected void Awake()
    {
        CloseBtn = transform.Find("PopUp/Close");
        Mask = transform.Find("Mask").GetComponent<Image>();
        PopUp = transform.Find("PopUp");
        //设置窗口为小
        if (PopUp)
        {

            PopUp.localScale = Vector3.zero;
        }
        //遮罩设为透明
        var color = Mask.color;
        color.a = 0;
        Mask.color = color;
        //遮罩渐变
		AudioManager.Instance.PlaySoundEffect(GameData.Instance.projectPrivateSymbol + "/UI/pop_up_open");
        Mask.DOFade(0.6f, 0.25f);
        //放大弹出框
        if (PopUp)
        {
            PopUp.DOScale(Vector3.one, 0.3f).SetEase(Ease.OutBack).SetDelay(0.2f);
        }
    }
    /// <summary>
    /// 绑定UI事件
    /// </summary>
    protected virtual void OnEnable()
    {
        CloseBtn.GetComponent<UIButtonDown>().AddListener(Close);
    }
    /// <summary>
    /// 反绑定UI事件
    /// </summary>
    protected virtual void OnDisable()
    {
        CloseBtn.GetComponent<UIButtonDown>().RemoveListener(Close);
    }

	void Start () {
		_frontMask = this.transform.Find("frontMask");
		_Panel = this.transform.Find("PopUp/maskModel/Panel");
		_smRolls = this.transform.GetComponentInChildren<SmellyRoll>();
	}
	protected void showToolParticles(Vector3 pos) {
		GameObject particeObj = GameObject.Instantiate(Resources.Load<GameObject>(GameData.Instance.projectPrivateSymbol + "/1toolstarUI"));
		// Parents the effect under the root Canvas without keeping its world position, then places
		// it at pos in world space.
		particeObj.transform.SetParent(GameObject.Find("/Canvas").transform, false);
		particeObj.transform.position = pos;
        AudioManager.Instance.PlaySoundEffect(GameData.Instance.projectPrivateSymbol + "/UI/shiny");
	}
	public void onRollCoverMoved() {
		_smRolls.showfingertips();
		_smRolls.setIsCanRoll(true);
	}
	public void onRollS() {
		// _isplaying drops swipes that arrive while _smOut is still moving, so each counted roll
		// gets its own 0.6 s step.
		if(!_isplaying) {
			_isplaying = true;
			finishNum ++;
			if(finishNum < 4) {
				// Rolls 1, 2 and 3 move _smOut to local y 40, 80 and 120.
				_smOut.DOLocalMoveY(finishNum * 40, 0.6f).SetEase(Ease.OutSine).OnComplete(()=> {
					_isplaying = false;
				});
				if(finishNum == 3) {
					// 255 keeps finishNum above 3, so every later swipe is ignored. _finishConfirm
					// marks the game as completed before Close runs 1.2 s later.
					finishNum = 255;
                    _finishConfirm = true;
                    this.Invoke("Close", 1.2f);
					_frontMask.gameObject.SetActive(true);
					showToolParticles(Vector3.zero);
					_smRolls.destoryFingerTip();
				}
			}
		}
	}

	/// <summary>
	/// 关闭该小游戏
	/// </summary>
	protected virtual void Close()
	{
		if (_isClosing)
		{
			return;
		}
		_isClosing = true;
        AudioManager.Instance.PlaySoundEffect(GameData.Instance.projectPrivateSymbol + "/UI/pop_up_close");
        //执行结束动画
        //缩小游戏框
        PopUp.DOScale(Vector3.zero, 0.3f).SetEase(Ease.OutBack).SetDelay(0.2f).OnComplete(()=>{
			//遮罩渐变消失
			Mask.DOFade(0, 0.3f).OnComplete(()=>
            {
                GameObject.Destroy(gameObject);
                // Destroy takes effect at the end of the frame, so the callback still runs. It
                // receives false when the player closed before the third roll.
                if (_CallBack != null)
                {
                    _CallBack(_finishConfirm);
                }
            });
        });
	}
}
