/*
 * Runs a pop-up mini game in three stages. In the first, the DragBackHideTool children spin into
 * place and are hovered until six hovers are counted. Then the glue tool slides in, and when the
 * glue finishes the dryer tool replaces it. Each dryer pass raises _earringFull's opacity. When
 * the dryer finishes, Close animates the pop-up out, destroys it and passes true to _CallBack; the
 * close button passes false.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;
using System.Collections.Generic;
using DG.Tweening;

public class EarringMiniGame : MonoBehaviour
{
    protected Transform CloseBtn;
    protected Transform PopUp;
    protected Image Mask;

    private DragBackHideTool[] _dragtools;
    /// <summary>
    /// Start records each tool's local position, keyed by the tool.
    /// </summary>
    private Dictionary<DragBackHideTool, Vector3> _toolsPos = new Dictionary<DragBackHideTool, Vector3>();

    public System.Action<bool> _CallBack = null;
    private int finishnum = 0;

    public AlphaImgChangeTool _GlueTool;
    public AlphaImgChangeTool _DryerTool;

    public Image _earringFull;

    private bool _finishConfirm = false;
    private bool _isClosing = false;

    public static GameObject ShowMiniGame()
    {
        Object prefab = ResourcesLoader.loadResources(GameData.Instance.projectPrivateSymbol + "/prefab/EarringMiniGame");
        GameObject miniGame = Instantiate(prefab) as GameObject;
        miniGame.transform.GetComponent<Canvas>().worldCamera = Camera.main;
        return miniGame;
    }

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

    protected virtual void OnDisable()
    {
        CloseBtn.GetComponent<UIButtonDown>().RemoveListener(Close);
    }

    // Use this for initialization
    void Start()
    {

        _dragtools = this.GetComponentsInChildren<DragBackHideTool>();
        for (int i = 0; i < _dragtools.Length; i++)
        {
            _toolsPos.Add(_dragtools[i], _dragtools[i].transform.localPosition);
        }

        StartCoroutine(startDropTool());

    }

    /// <summary>
    /// The front mask is hidden 3 s after Start, which is 1.5 s into the tools' 1.6 s return tween.
    /// </summary>
    private IEnumerator startDropTool()
    {

        yield return new WaitForSeconds(1.5f);
        backToolStation();
        yield return new WaitForSeconds(1.5f);
        transform.Find("frontMask").gameObject.SetActive(false);

    }

    /// <summary>
    /// 显示特效
    /// </summary>
    /// <param name="pos"></param>
    protected void showToolParticles(Vector3 pos)
    {

        GameObject newParticleObject = Instantiate(Resources.Load<GameObject>(GameData.Instance.projectPrivateSymbol + "/1toolstarUI"));

        newParticleObject.transform.SetParent(GameObject.Find("/Canvas").transform, false);
        newParticleObject.transform.position = pos;

        AudioManager.Instance.PlaySoundEffect(GameData.Instance.projectPrivateSymbol + "/UI/shiny");
    }

    private void backToolStation()
    {


        for (int i = 0; i < _dragtools.Length; i++)
        {

            // Every tool moves to its parent's origin, grows to full scale and turns one full spin
            // over the same 1.6 s.
            _dragtools[i].transform.DOLocalMove(Vector3.zero, 1.6f);
            _dragtools[i].transform.DOScale(Vector3.one, 1.6f);
            _dragtools[i].transform.DOLocalRotate(new Vector3(0, 0, 360), 1.6f, RotateMode.FastBeyond360);


        }

        AudioManager.Instance.PlaySoundEffect(GameData.Instance.projectPrivateSymbol + "/UI/cracking");
    }

    public void onTooldragBegan(DragBackHideTool tool)
    {


    }

    /// <summary>
    /// The hovered tool's container image becomes fully opaque and spins once. Particles appear at
    /// world origin, and the coroutine checks the count after its delay.
    /// </summary>
    public void onToolHoverd(DragBackHideTool tool)
    {

        tool.collidersContainer.GetComponent<Image>().DOFade(1f, 0.1f);
        tool.collidersContainer.transform.transform.DOLocalRotate(new Vector3(0, 0, 360), 0.6f, RotateMode.FastBeyond360);
        finishnum++;
        showToolParticles(Vector3.zero);

        StartCoroutine(checkGalssFadeFinish());
    }


    private IEnumerator checkGalssFadeFinish()
    {

        yield return new WaitForSeconds(0.1f);
        // Every hover starts its own check, so each hover from the sixth onward runs the glue
        // entrance again.
        bool isfinish = finishnum >= 6 ? true : false;

        if (isfinish)
        {

            yield return new WaitForSeconds(0.3f);
            _GlueTool.transform.DOScale(Vector3.one, 0.1f);
            _GlueTool.transform.parent.DOLocalMoveX(0, 0.8f);

        }

    }

    public void onTooldragEnd(DragBackHideTool tool)
    {

    }


    public void onGlueOnce()
    {

        showToolParticles(Vector3.zero);

    }

    /// <summary>
    /// The glue slides out to x 410 from 0.5 s to 0.9 s while the dryer slides in from 0.8 s. The
    /// dryer's colliders are enabled only once it reaches x 0.
    /// </summary>
    public void onGlueFinish()
    {

        _GlueTool.transform.parent.DOLocalMoveX(410, 0.4f).SetDelay(0.5f).OnComplete(() =>
        {
            _GlueTool.transform.localScale = Vector3.zero;
        });

        _DryerTool.transform.DOScale(Vector3.one, 0.1f);
        _DryerTool.transform.parent.DOLocalMoveX(0, 0.8f).SetDelay(0.8f).OnComplete(()=> {
            for (int i = 0; i < _DryerTool.colliders.Length; i++)
            {
                _DryerTool.colliders[i].enabled = true;
            }
        });


    }

    public void onDryerOnce()
    {

        showToolParticles(Vector3.zero);

        // The step depends on the current alpha: from 0 a pass fades to 0.5, and from 0.5 (above
        // 0.4) the next pass fades to 1.
        if (_earringFull.color.a > .4f)
        {
            _earringFull.DOFade(1f, 0.2f);
        }
        else
        {
            _earringFull.DOFade(.5f, 0.2f);

        }
    }

    /// <summary>
    /// _finishConfirm is set only on this path, so only finishing the dryer reports a win.
    /// </summary>
    public void onDryerFinish()
    {


        _DryerTool.transform.parent.DOLocalMoveX(410, 0.4f).SetDelay(0.5f).OnComplete(() =>
       {
           _DryerTool.transform.localScale = Vector3.zero;
           _finishConfirm = true;
           Close();
       });

    }


    /// <summary>
    /// _isClosing stops the dryer path and the close button from running the exit animation twice.
    /// </summary>
    protected virtual void Close()
    {
        if (_isClosing)
        {
            return;
        }
        _isClosing = true;
        AudioManager.Instance.PlaySoundEffect(GameData.Instance.projectPrivateSymbol + "/UI/pop_up_close");

        PopUp.DOScale(Vector3.zero, 0.3f).SetEase(Ease.OutBack).SetDelay(0.2f).OnComplete(new TweenCallback(() =>
        {
            Mask.DOFade(0f, 0.3f).OnComplete(new TweenCallback(() =>
            {
                Destroy(this.gameObject);

                if (_CallBack != null)
                {
                    _CallBack(_finishConfirm);
                }
            }));
        }));
    }

}
