/*
 * Runs a popup mini-game in three steps: an oil tool slides in and pours, a match tool slides in
 * and is used, then the candle is dragged. Public handlers advance each step and enable the next
 * tool. The popup fades and scales in on Awake and out on Close. Close destroys the popup and
 * passes _CallBack whether the candle step finished.
 */
using UnityEngine;
using System.Collections;
using DG.Tweening;
using UnityEngine.UI;

public class OilMiniGame : MonoBehaviour
{

    protected Transform CloseBtn;
    protected Transform PopUp;
    protected Image Mask;
    private Transform _frontMask;

    public System.Action<bool> _CallBack;

    private FingerTips m_fingerTips;
    

	/// <summary>
	/// Instantiates the popup prefab and points its Canvas at the main camera; _CallBack is not set
	/// here.
	/// </summary>
	public static GameObject ShowMiniGame()
    {

        Object prefab = ResourcesLoader.loadResources(GameData.Instance.projectPrivateSymbol + "/prefab/OilMiniGame");
        GameObject go = Instantiate(prefab) as GameObject;

        go.transform.GetComponent<Canvas>().worldCamera = Camera.main;
        return go;
    }

    protected void Awake()
    {
        CloseBtn = transform.Find("PopUp/Close");
        Mask = transform.Find("Mask").GetComponent<Image>();
        PopUp = transform.Find("PopUp");


        // The popup starts at zero scale and the mask fully transparent; both tween in, the popup
        // starting 0.2 s into the mask fade.
        if (PopUp)
        {
            PopUp.localScale = Vector3.zero;
        }

        Color c = Mask.color;
        c.a = 0;
        Mask.color = c;


        AudioManager.Instance.PlaySoundEffect(GameData.Instance.projectPrivateSymbol + "/UI/pop_up_open", 1);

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

    Transform _Panel;
    Transform _OilImg;
    Transform _Matchtoolpath;
    Vector3 _matchtoolpathPos;
	Transform _OilToolPath;
	WaterPourTool _OilTool;

    TDragNoBackTool _candletool;

    bool _finishConfirm;
    bool _isClosing = false;

	void Start(){

        _frontMask = transform.Find("frontMask");
        _Panel = transform.Find("PopUp/maskModel/Panel");
		_OilImg = _Panel.Find("bottle_c/Oil");
        _Matchtoolpath = transform.Find("PopUp/GtoolPanel/MatchToolPath");
        _matchtoolpathPos = _Matchtoolpath.localPosition;
        _OilToolPath = transform.Find("PopUp/GtoolPanel/OilToolPath");
        _OilTool = _OilToolPath.GetComponentInChildren<WaterPourTool>();
		// Both tools start hidden 500 units to the right; the match tool keeps its authored y and
		// z, and its stored position is where it returns later.
		_Matchtoolpath.transform.localScale = Vector3.zero;
		_Matchtoolpath.localPosition = new Vector3(500,_matchtoolpathPos.y,_matchtoolpathPos.z);

		_OilTool.transform.localScale = Vector3.zero;
		_OilToolPath.localPosition = new Vector3(500,0,0);




        _candletool = _Panel.Find("candle").GetComponent<TDragNoBackTool>();
        Invoke("OilToolIN", 0.8f);
	}

	private void OilToolIN(){

        // The candle cannot be dragged until showCandlefingerTip turns dragging back on after the
        // match step.
        _candletool.drag.enabled = false;
        _OilTool.transform.localScale = Vector3.one;
		_OilToolPath.DOLocalMoveX(0,1.5f);
		// The oil tool spins one full turn while it slides in over 1.5 s.
		_OilTool.transform.DOLocalRotate(new Vector3(0f, 0f, 360f),1.6f,RotateMode.FastBeyond360);
	}

	protected void showToolParticles(Vector3 pos)
	{
		var go = Instantiate(Resources.Load<GameObject>(GameData.Instance.projectPrivateSymbol + "/1toolstarUI"));
		go.transform.SetParent(GameObject.Find("/Canvas").transform, false);
		go.transform.position = pos;
		AudioManager.Instance.PlaySoundEffect(GameData.Instance.projectPrivateSymbol + "/UI/shiny", 1);
	}

    /// <summary>
    /// The fill waits 1.6 s and then grows over 3.2 s; only then is the tool finished, sent back
    /// and the match step queued.
    /// </summary>
    public void onOilToolHover(WaterPourTool tool)
    {
        _OilTool = tool;

		_OilImg.DOScale(Vector3.one,3.2f).SetDelay(1.6f).OnComplete(()=>{
			_OilTool.finishTool();
			_OilTool.BackPosition();
			StartCoroutine(OilOut());
			showToolParticles(Vector3.zero);
		});

        AudioManager.Instance.PlaySoundEffect(GameData.Instance.projectPrivateSymbol + "/UI/water_pour_1", 1);
    }


    /// <summary>
    /// Timing: 1.8 s after the fill ends, the oil tool slides out over 0.6 s; 0.2 s later the match
    /// tool appears and moves back to its stored position over 1 s.
    /// </summary>
    IEnumerator OilOut()
    {
		yield return new WaitForSeconds(1.8f);
		_OilTool.transform.parent.DOLocalMoveX(500,0.6f).OnComplete(()=>{
			_OilTool.transform.localScale = Vector3.zero;
		});
		yield return new WaitForSeconds(0.2f);
		_Matchtoolpath.transform.localScale = Vector3.one;
		_Matchtoolpath.DOLocalMove(_matchtoolpathPos, 1);
    }


    public void onMatchfinish()
    {
        AudioManager.Instance.PlaySoundEffect(GameData.Instance.projectPrivateSymbol + "/Tools/eyebrow_use", 1);
		showToolParticles(Vector3.zero);
		showCandlefingerTip();
    }

	void showCandlefingerTip(){
        _candletool.drag.enabled = true;

		// At most one finger hint exists; onCandelDragBegan destroys it once the candle drag
		// starts.
		if (m_fingerTips == null)
		{
			m_fingerTips = FingerTips.Create(_candletool.transform);
			Vector3 startPos = _candletool.transform.position + new Vector3(0.4f, -0.4f, 0);
			Vector3 endPos = _candletool.transform.position + new Vector3(-1.4f, 1f, 0);
			m_fingerTips.showTips(startPos, endPos, 1f);
		}
	}

    public void onCandelDragBegan()
    {
		if (m_fingerTips != null)
		{
			Destroy(m_fingerTips.gameObject);
			m_fingerTips = null;
		}

    }

    public void onCandleMoveFinish()
    {
        // frontMask is switched on here, and Close runs 1.6 s later with _finishConfirm already
        // true.
        _frontMask.gameObject.SetActive(true);
        _finishConfirm = true;
		showToolParticles(Vector3.zero);
        Invoke("Close", 1.6f);
    }


    protected virtual void Close()
    {
        // The flag stops a second close from the button and the Invoke. Destroy takes effect at
        // frame end, so the callback after it still runs.
        if (_isClosing)
        {
            return;
        }
        _isClosing = true;
        AudioManager.Instance.PlaySoundEffect(GameData.Instance.projectPrivateSymbol + "/UI/pop_up_close", 1);
        PopUp.DOScale(Vector3.zero, 0.3f).SetEase(Ease.OutBack).SetDelay(0.2f).OnComplete(() =>
        {
            Mask.DOFade(0f, 0.3f).OnComplete(() =>
            {
				Destroy(this.gameObject);

	            if (_CallBack!=null) {
		            _CallBack (_finishConfirm);
	            }
            });
        });
    }
}
