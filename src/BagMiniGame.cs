/*
 * Runs a pop-up mini game built around a bag and its child BagMiniDrag tools. ShowMiniGame creates
 * it, Awake animates it in, and Start caches the bag and its rest position. onTooldragBegan shakes
 * the bag and onToolHoverd counts hovers. After six hovers, or a press of the close button, Close
 * animates everything out, destroys the object and passes the won flag to _CallBack.
 */
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;

public class BagMiniGame : MonoBehaviour {

    protected Transform CloseBtn;
	protected Transform PopUp;
    protected Image Mask;

    private BagMiniDrag[] _dragtools;
    private Transform _bag;
    private Vector3 _bagPos;
    private Transform _frontMask;

    public System.Action<bool> _CallBack = null;
    private int _finishNum = 0;
    private bool _finishConfirm = false;
    private bool _isClosing = false;

    /// <summary>
    /// Instantiates the prefab from the project-specific path and points its Canvas at the main
    /// camera.
    /// </summary>
    public static GameObject ShowMiniGame()
    {
        Object prefab = ResourcesLoader.loadResources(GameData.Instance.projectPrivateSymbol + "/prefab/BagMiniGame");
        GameObject miniGame = Instantiate(prefab) as GameObject;
        miniGame.transform.GetComponent<Canvas>().worldCamera = Camera.main;
        return miniGame;
    }

    /// <summary>
    /// The pop-up starts at zero scale and the mask fully transparent. The mask then fades to 0.6
    /// alpha over 0.25 s while the pop-up grows after a 0.2 s delay, overshooting with OutBack.
    /// </summary>
    protected void Awake()
    {
        CloseBtn = transform.Find("PopUp/Close");
        Mask = transform.Find("Mask").GetComponent<Image>();

        PopUp = transform.Find("PopUp");
        if (PopUp)
        {
            PopUp.localScale = Vector3.zero;
        }

        Color maskcolor = Mask.color;
        maskcolor.a = 0f;
        Mask.color = maskcolor;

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

    protected virtual void OnDisable() {
        CloseBtn.GetComponent<UIButtonDown>().RemoveListener(Close);
    }

    /// <summary>
    /// Cleared when a shake starts and set again only when that sequence completes, so a drag that
    /// begins mid-shake starts no overlapping sequence.
    /// </summary>
    private bool _dragbeganc = true;
    // Use this for initialization
    void Start () {

        _dragtools = this.GetComponentsInChildren<BagMiniDrag>();
        _bag = transform.Find("PopUp/BagPanel/Bag");

        _bagPos = _bag.localPosition;

        _frontMask = transform.Find("frontMask");
    }


    /// <summary>
    /// 显示特效
    /// </summary>
    /// <param name="pos"></param>
    protected void showToolParticles(Vector3 pos)
    {
        GameObject newParticleObject = Instantiate(Resources.Load<GameObject>(GameData.Instance.projectPrivateSymbol+ "/1toolstarUI"));

        newParticleObject.transform.SetParent(GameObject.Find("/Canvas").transform, false);
        newParticleObject.transform.position = pos;

        AudioManager.Instance.PlaySoundEffect(GameData.Instance.projectPrivateSymbol + "/UI/shiny");
    }

    public void onTooldragBegan(BagMiniDrag tool)
    {

        if (_dragbeganc)
        {
            _dragbeganc = false;

            var seq = DOTween.Sequence();
            // Relative to rest, tools named with "no" move the bag to x+10, then x-20, then back;
            // any other tool moves it to y+10, y, y+5, then back.
            if (tool.toolName.StartsWith("no"))
            {
                seq.Append(_bag.DOLocalMoveX(_bagPos.x + 10, 0.1f));
                seq.Append(_bag.DOLocalMoveX(_bagPos.x - 20, 0.2f));
                seq.Append(_bag.DOLocalMove(_bagPos, 0.1f));
            }
            else
            {
                seq.Append(_bag.DOLocalMoveY(_bagPos.y + 10, 0.1f));
                seq.Append(_bag.DOLocalMoveY(_bagPos.y  , 0.1f));
                seq.Append(_bag.DOLocalMoveY(_bagPos.y + 5, 0.1f));
                seq.Append(_bag.DOLocalMove(_bagPos, 0.1f));

            }

            seq.OnComplete(() => {
                _dragbeganc = true;
            });

            seq.Play();
        }
    }

    /// <summary>
    /// Each call counts once, whichever tool makes it.
    /// </summary>
    public void onToolHoverd(BagMiniDrag tool)
    {

        _finishNum++;
        showToolParticles(_bag.position); 


        // From the sixth call the game is won: the front mask shows and Close runs one second
        // later; the _isClosing guard absorbs the repeats.
        if (_finishNum >= 6)
        {
            _finishConfirm = true;
            _frontMask.gameObject.SetActive(true);

            Invoke("Close", 1f);

        }
    }

    public void onTooldragEnd(BagMiniDrag tool)
    {

    }

    /// <summary>
    /// The object is destroyed before _CallBack runs, but Unity defers destruction to the frame's
    /// end. The callback gets false when closed by the button before six hovers.
    /// </summary>
    protected virtual void Close()
    {
        if (_isClosing)
        {
            return;
        }
        _isClosing = true;
        AudioManager.Instance.PlaySoundEffect(GameData.Instance.projectPrivateSymbol + "/UI/pop_up_close");

        PopUp.DOScale(Vector3.zero, 0.3f).SetEase(Ease.OutBack).SetDelay(0.2f).OnComplete(new TweenCallback(() => {
            Mask.DOFade(0f, 0.3f).OnComplete(new TweenCallback(() => {
                Destroy(this.gameObject);

                if (_CallBack != null)
                {
                    _CallBack(_finishConfirm);
                }

            }));
        }));
    }

}
