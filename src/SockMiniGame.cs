/*
 * Pops up a matching game in which the player taps two socks whose names share a first character.
 * A matched pair flies into the frame, which bounces. When every sock has shrunk to nothing, the
 * game closes and reports completion through _CallBack. onSockTouch holds the first pick in
 * _FirstTouchObj and uses isCanTouch to block taps while animations run. sockMove and frameJump
 * carry a match through, and checkFinish decides the end. Hints guide the first pair, 1_sockl then
 * 1_sockr, until any pair is matched.
 */
using System;
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;

public class SockMiniGame : MonoBehaviour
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
	private UIButtonDown[] _sockss;

	private GameObject _FirstTouchObj;
	private Transform _Frame;
	private SockFingerTip _1_sockl;
	private SockFingerTip _1_sockr;
	private Transform _FlyPanel;

    private bool _finishConfirm;
    private bool _isClosing = false;

    private bool isCanTouch = true;
	private bool isshouldTip = true;
    public static GameObject ShowMiniGame()
    {
		UnityEngine.Object prefab = ResourcesLoader.loadResources(GameData.Instance.projectPrivateSymbol + "/prefab/SockMiniGame");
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
		_Frame = _Panel.Find("frame");
		Transform _gtools = this.transform.Find("PopUp/GtoolPanel");
		// Every UIButtonDown under GtoolPanel is a sock, and checkFinish scans this same array.
		_sockss = _gtools.GetComponentsInChildren<UIButtonDown>();
		for (int i = 0; i < _sockss.Length; i ++) {
			_sockss[i].AddListener(onSockTouch);
		}
		_1_sockl = PopUp.Find("GtoolPanel/1_sockl").GetComponent<SockFingerTip>();
		_1_sockr = PopUp.Find("GtoolPanel/1_sockr").GetComponent<SockFingerTip>();
		_FlyPanel = PopUp.Find("flyPanel");
	}
	protected void showToolParticles(Vector3 pos) {
		GameObject particeObj = GameObject.Instantiate(Resources.Load<GameObject>(GameData.Instance.projectPrivateSymbol + "/1toolstarUI"));
		particeObj.transform.SetParent(GameObject.Find("/Canvas").transform, false);
		particeObj.transform.position = pos;
		AudioManager.Instance.PlaySoundEffect(GameData.Instance.projectPrivateSymbol + "/UI/shiny");
	}
	private void onSockTouch(GameObject sock) {
		if(isCanTouch) {
			// Each accepted tap closes input. A first pick reopens it at once, a mismatch reopens
			// it once the tapped sock has grown, and a match reopens it only when frameJump ends.
			isCanTouch = false;
            if (_FirstTouchObj == null) {
				_FirstTouchObj = sock;
				sock.transform.DOScale(new Vector3(1.4f, 1.4f, 1.4f), 0.3f).SetEase(Ease.InBack);
				isCanTouch = true;
				// Picking 1_sockl first moves the hint to its partner.
				if (isshouldTip && _1_sockl.name == sock.name)
				{
					_1_sockl.destoryFingerTip();
					_1_sockr.showfingertips();
				}
                _FirstTouchObj.GetComponent<SockLight>().ShowLight();
			} else if(sock.name.StartsWith(_FirstTouchObj.name[0] + string.Empty) && _FirstTouchObj != sock) {
				sock.transform.DOScale(new Vector3(1.4f, 1.4f, 1.4f), 0.3f).SetEase(Ease.InBack).OnComplete(()=> {
					sockMove(sock);
				});
				if (isshouldTip && _1_sockr.name == sock.name &&_1_sockl.name == _FirstTouchObj.name)
				{
					_1_sockr.destoryFingerTip();
					_1_sockl.enabled = false;
					_1_sockr.enabled = false;
				}

				sock.GetComponent<SockLight>().ShowLight();

            } else {
				sock.transform.DOScale(new Vector3(1.4f, 1.4f, 1.4f), 0.3f).SetEase(Ease.InBack).OnComplete(()=> {
					_FirstTouchObj.transform.DOScale(Vector3.one, 0.3f).SetEase(Ease.OutBack);
					sock.transform.DOScale(Vector3.one, 0.3f).SetEase(Ease.OutBack);
					_FirstTouchObj = null;
					isCanTouch = true;
				});

				// These lines run before the tween completes, so _FirstTouchObj still holds the
				// first pick here. If that pick was 1_sockl, the hint returns to it.
				if (isshouldTip && _1_sockl.name == _FirstTouchObj.name)
				{
					_1_sockr.destoryFingerTip();
					_1_sockl.showfingertips();
				}
				_FirstTouchObj.GetComponent<SockLight>().HideLight();
			}
		}
	}
	private void sockMove(GameObject sock) {
		// Both socks move from GtoolPanel to flyPanel, then reach the frame in 0.5 s, shrinking to
		// zero over the last 0.2 s of that move.
		_FirstTouchObj.transform.SetParent(_FlyPanel);
		sock.transform.SetParent(_FlyPanel);
		// Only the first sock's move calls frameJump, so the frame bounces once per pair.
		_FirstTouchObj.transform.DOMove(_Frame.position, 0.5f).OnComplete(frameJump);
		_FirstTouchObj.transform.DOScale(Vector3.zero, 0.2f).SetDelay(0.3f);

		sock.transform.DOMove(_Frame.position, 0.5f);
		sock.transform.DOScale(Vector3.zero, 0.2f).SetDelay(0.3f);

		// Clearing the pick lets the next tap start a new pair. After any match, the tutorial
		// hints are removed for good.
		_FirstTouchObj = null;
		_1_sockl.destoryFingerTip();
		_1_sockr.destoryFingerTip();
		_1_sockl.enabled = false;
		_1_sockr.enabled = false;
		isshouldTip = false;
	}
	private void frameJump() {
		Sequence seq = DOTween.Sequence();
		// Each target is read when the sequence is built, so the frame goes up 20, back, up 10 and
		// back, 0.4 s in all.
		seq.Append(_Frame.DOLocalMoveY(_Frame.localPosition.y + 20, 0.1f));
		seq.Append(_Frame.DOLocalMove(_Frame.localPosition, 0.1f));
		seq.Append(_Frame.DOLocalMoveY(_Frame.localPosition.y + 10, 0.1f));
		seq.Append(_Frame.DOLocalMove(_Frame.localPosition, 0.1f));
		seq.OnComplete(()=> {
			// By this point both socks have finished shrinking, so checkFinish sees their zero
			// scale.
			isCanTouch = true;
			checkFinish();
		});
	}
	private void checkFinish() {
		bool finish = true;
		for(int i = 0; i < _sockss.Length; i ++) {
			// Any sock whose scale x is still above 0 means a pair is left.
			if(_sockss[i].transform.localScale.x > 0) {
				finish = false;
				break;
			}
		}
		if(finish) {
			showToolParticles(Vector3.zero);
			_frontMask.gameObject.SetActive(true);
            _finishConfirm = true;
            this.Invoke("Close", 1.2f);
        }
	}
	/// <summary>
	/// 关闭该小游戏
	/// </summary>
	protected virtual void Close()
	{
		// The close button and the delayed Invoke both reach here, and the flag makes the closing
		// run once. The callback receives false if the player closed before every pair was
		// matched.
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
                if (_CallBack != null)
                {
                    _CallBack(_finishConfirm);
                }
            });
        });
	}
}
