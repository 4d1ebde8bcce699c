/*
 * Runs a popup hair mini-game. ShowMiniGame creates the prefab, Awake fades in the backing mask
 * and pops the panel in, and Start slides the first hover tool into view. Each hover crossfades
 * the hair between two images. From the fourth hover on, the drag tool slides in. Finishing the
 * drag tool marks the game done and schedules Close. Close shrinks the popup, fades the mask,
 * destroys the object and passes the finished flag to _CallBack.
 */
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;
using System;

public class HairMiniGame : MonoBehaviour
{

    protected Transform CloseBtn;

    protected Transform PopUp;
    protected Image Mask;

    Transform _frontMask;
    public Action<bool> _CallBack;

    public static GameObject ShowMiniGame()
    {
        var prefab = ResourcesLoader.loadResources(GameData.Instance.projectPrivateSymbol + "/prefab/HairMiniGame");
        GameObject scene = Instantiate(prefab) as GameObject;
        // Gives the canvas the main camera. The caller gets the instance back so it can set
        // _CallBack before the game ends.
        scene.transform.GetComponent<Canvas>().worldCamera = Camera.main;

        return scene;

    }

    protected void Awake()
    {
        CloseBtn = transform.Find("PopUp/Close");
        Mask = transform.Find("Mask").GetComponent<Image>();
        PopUp = transform.Find("PopUp");

        if (PopUp)
        {
            // Starts at zero scale so the delayed OutBack tween below can grow it to full size
            // after the mask begins fading in.
            PopUp.localScale = Vector3.zero;
        }

        Color c = Mask.color;
        c.a = 0;

        Mask.color = c;

        AudioManager.Instance.PlaySoundEffect(GameData.Instance.projectPrivateSymbol + "/UI/pop_up_open");

        Mask.DOFade(0.6f, 0.25f);
        if (PopUp)
        {
            PopUp.DOScale(Vector3.one, 0.3f).SetEase(Ease.OutBack).SetDelay(0.2f);
        }
    }

    protected virtual void OnEnable()
    {
        // Paired with the removal in OnDisable so Close is not registered twice if the object is
        // disabled and enabled again.
        CloseBtn.GetComponent<UIButtonDown>().AddListener(Close);
    }

    protected virtual void OnDisable()
    {
        CloseBtn.GetComponent<UIButtonDown>().RemoveListener(Close);
    }
    Transform _Panel;
    void Start()
    {
        _frontMask = transform.Find("frontMask");
        _Panel = transform.Find("PopUp/maskModel/Panel");
        HoverTimesTool hoverTool = GetComponentInChildren<HoverTimesTool>();
        hoverTool.transform.localScale = Vector3.one;
        hoverTool.transform.parent.DOLocalMoveX(0, 0.6f).SetDelay(0.5f);

    }

    protected void showToolParticles( Vector3 pos)
    {
        var tool_particle = Instantiate(Resources.Load<GameObject>(GameData.Instance.projectPrivateSymbol + "/1toolstarUI"));
        tool_particle.transform.SetParent(GameObject.Find("/Canvas").transform, false);
        tool_particle.transform.position = pos;
        AudioManager.Instance.PlaySoundEffect(GameData.Instance.projectPrivateSymbol + "/UI/shiny");
    }

    int _finishNum = 0;
    public void onToolHoverd(HoverTimesTool tool)
    {
        _finishNum++;

        showToolParticles(transform.position);
        // Uses >= rather than ==, so every hover after the fourth also shrinks the tool and moves
        // the drag tool again.
        if (_finishNum >= 4)
        {
            tool.transform.DOScale(Vector3.zero, 0.4f).SetDelay(0.5f);

            L5DragTool tool2 = GetComponentInChildren<L5DragTool>();
            tool2.transform.localScale = Vector3.one;
            tool2.transform.parent.DOLocalMoveX(0, 0.6f);
        }

        Image _hairchange = _Panel.Find("hair_change").GetComponent<Image>();
        Image _hairShow = _Panel.Find("hair_show").GetComponent<Image>();

        // The count is incremented before it is used here, so the first hover loads hairback_1 and
        // the fourth loads hairback_4. A null result leaves the previous sprite in place.
        ResourcesLoader.Instance.loadStreamingAssets<Sprite>(GameData.Instance.projectPrivateSymbol + "/L2DatePre/hair/hairback_" + _finishNum + ".png", (obj) => { if (obj != null) _hairchange.sprite = obj as Sprite; });
        _hairchange.DOFade(1, 0.2f).SetDelay(0.15f);
        _hairShow.DOFade(0, 0.2f).SetDelay(0.15f);

        // Swapping the names makes the image that just faded in become hair_show. The next hover
        // then finds the other image as hair_change, so the two images alternate.
        _hairchange.transform.name = "hair_show";
        _hairShow.transform.name = "hair_change";

    }
    bool _finishConfirm = false;
    bool _isClosing = false;
    public void ontool2Hover(L5DragTool tool)
    {
        tool.finishTool();

        showToolParticles(transform.position);
        tool.tool_default_Image.color = new Color(0, 0, 0, 0);

        tool.transform.DOScale(Vector3.zero, 0.4f).SetDelay(0.5f);
        tool.collidersContainer.GetComponent<Image>().DOFade(1, 0.15f);

        // Set before Close runs so that _CallBack receives true, whereas closing with the button
        // beforehand reports false.
        _finishConfirm = true;

        _frontMask.gameObject.SetActive(true);
        // Delay in seconds that lets the particles and the shrink tween play before the popup
        // closes.
        Invoke("Close",1.2f);
        
    }

    protected virtual void Close()
    {
        // Stops the close button and the scheduled Invoke from each starting the closing tweens.
        if (_isClosing)
        {
            return;
        }
        _isClosing = true;
        AudioManager.Instance.PlaySoundEffect(GameData.Instance.projectPrivateSymbol + "/UI/pop_up_close");

        PopUp.DOScale(Vector3.zero, 0.3f).SetEase(Ease.InBack).SetDelay(0.2f).OnComplete(delegate 
        {
            Mask.DOFade(0, 0.3f).OnComplete(delegate 
            {
                Destroy(gameObject);

                if (_CallBack != null)
                {
                    _CallBack(_finishConfirm);
                }
            });
        });
    }
}
