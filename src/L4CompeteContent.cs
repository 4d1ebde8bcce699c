/*
 * Runs one level's dressing scene, from a bath look through a set of tool tasks to a bar dialog
 * and the return to the map. Start shows the bath body, and beganGame plays an intro talk that
 * brings up the tool plate. Tool callbacks run chains in which a finished tool has its drag turned
 * off and shrinks, and the next tool grows in: tool1_2 → tool1_1 → tool1, and tool2_1 → tool2. The
 * minigame callbacks and tool4 finish tool3, tool4 and tool5 directly. The end of every chain
 * calls checkToolFinish, which waits until tool1 to tool5 all report toolFinished. It then fades
 * to white, moves the model into the bar, loads the saved dress-up sprites, runs branching dialogs
 * and finally loads the Map scene.
 */
using UnityEngine;
using UnityEngine.UI;
using Bones2D;
using System.Collections;
using System.Collections.Generic;
using DG.Tweening;
using UnityEngine.Events;
using System;

public class L4CompeteContent : MonoBehaviour {

    /// <summary>
    /// Every tool lookup below goes through this UI's getTool by name, and its result is used
    /// without a null check, so each named tool must exist on a plate.
    /// </summary>
    public L4CompeteUI _UICanver;
    public ToolsPlate toolsPlate;
    public SecondTools secondTools;
    GameObject selectBorder;
    public Image _shineWhite;
    public Armature _ezModel;
    public Material _spritedefault;
    public MeshRenderer[] _changeBodys;
    public SpriteRenderer _hairTemp;
    public SpriteRenderer _sockSpr;
    /// <summary>
    /// Counts successful clip minigames; tool5 is finished only once this reaches 2, so both clip
    /// boxes have to be done.
    /// </summary>
    int handclipNum = 0;
    public SpriteRenderer _eyelensSpr;
    public SpriteRenderer _necklaceSpr;
    public SpriteRenderer _eyeshadowOSpr;
    public SpriteRenderer _eyeshadowCSpr;
    public SpriteRenderer _backHair;
    public Material _defaultmat;
    public Armature _isMainModel;
    public Transform _ezPath;
    public SpriteRenderer _barBg;
    public SpriteRenderer _barTable;

    // Use this for initialization
    void Start () {
        // The bath swap runs in a coroutine so it can wait past the first frame instead of running
        // inside Start.
        StartCoroutine(preHide());
    }

    IEnumerator preHide()
    {
        yield return new WaitForEndOfFrame();
        setBathOrUniform(true);
    }
    /// <summary>
    /// true loads the 2_1 body texture onto the model's body slot, turns off every _changeBodys
    /// mesh and shows its child sprite. false loads 1_1 and reverses both. The texture arrives
    /// through a callback, and a null load leaves the slot unchanged. Each _changeBodys entry needs
    /// a child SpriteRenderer, or the loop throws.
    /// </summary>
    void setBathOrUniform(bool isbath)
    {
        if(isbath)
        {
            ResourcesLoader.Instance.loadStreamingAssets<Texture2D>(GameData.Instance.projectPrivateSymbol + "/L4MakeEz/bathCloth/2_1.png", delegate (UnityEngine.Object obj) {
                if (obj != null)
                {
                    _ezModel.ChangeSpriteMesh("身体_1_1", ((obj as Texture2D)), _spritedefault, true);
                }
            });
            for (int i = 0; i < _changeBodys.Length; i++)
            {
                _changeBodys[i].enabled = false;
                _changeBodys[i].GetComponentInChildren<SpriteRenderer>().gameObject.SetActive(true);
            }
        }
        else
        {
            ResourcesLoader.Instance.loadStreamingAssets<Texture2D>(GameData.Instance.projectPrivateSymbol + "/L4MakeEz/bathCloth/1_1.png", delegate (UnityEngine.Object obj) {
                if (obj != null)
                {
                    _ezModel.ChangeSpriteMesh("身体_1_1", ((obj as Texture2D)), _spritedefault, true);
                }
            });
            for (int i = 0; i < _changeBodys.Length; i++)
            {
                _changeBodys[i].enabled = true;
                _changeBodys[i].GetComponentInChildren<SpriteRenderer>().gameObject.SetActive(false);
            }
        }
    }
    public void beganGame()
    {
        StartCoroutine(beganShow());
    }

    /// <summary>
    /// Waits 0.3 s, then plays the first L4CrezyTalk found under this object and sets ShowPlayUI as
    /// its finish callback, which is what brings up the tools.
    /// </summary>
    IEnumerator beganShow()
    {
        yield return new WaitForSeconds(0.3f);
        L4CrezyTalk talk = transform.GetComponentInChildren<L4CrezyTalk>();
        talk.playTalk();
        talk._talkFinishCall = ShowPlayUI;
        _ezModel.animator.Play("手放下standby");
    }
    /// <summary>
    /// Drops the white overlay, shows the UI buttons and tool plate, and switches the background
    /// music before the voice line plays.
    /// </summary>
    void ShowPlayUI()
    {
        _shineWhite.gameObject.SetActive(false);
        UIButtonShow.ShowUIButton();
        toolsPlate.popTools();
        AudioManager.Instance.PlayBgMusic(GameData.Instance.projectPrivateSymbol + "/BGM/lv2", true,true);
        AudioManager.Instance.PlaySoundEffect(GameData.Instance.projectPrivateSymbol + "/Level_4/I should get ready", 1, 0, true);
    }
    /// <summary>
    /// Zooms the content to 1.3 and lowers it to y -2. Indicators are cleared when the 0.35 s scale
    /// ends and shown again only when the 0.4 s move ends, so they appear at the final position.
    /// </summary>
    public void onTool1_2Began(CollisionTriggerTool tool1_2)
    {
        transform.DOScale(new Vector3(1.3f,1.3f,1.3f), 0.35f).OnComplete(()=> { tool1_2.removeIndicators(); });
        transform.DOLocalMoveY(-2, 0.4f).OnComplete(() => { tool1_2.removeIndicators(); tool1_2.showIndicators(); });
    }
    /// <summary>
    /// Shared undo of the zoom for all the tool1 steps; indicators are cleared once the content is
    /// back at y 0.
    /// </summary>
    public void onTool1_2End()
    {
        transform.DOScale(Vector3.one, 0.4f);
        transform.DOLocalMoveY(0, 0.4f).OnComplete(()=> { Indicators.Instance.removeIndicators(); });
    }
    /// <summary>
    /// 255 marks "no stage reached". The hair sprite changes only when the bubble count equals a
    /// third, two thirds or all of maxCount, using integer division. With maxCount 10, counts 3, 6
    /// and 10 load stages 2, 3 and 4, and every other count loads nothing.
    /// </summary>
    public void onTool1_2BubbleAdd(BubbleTool tool)
    {
        int hairStage = 255;
        if (tool.bubbles.Count == tool.maxCount/3)
        {
            hairStage = 2;
        }
        else if (tool.bubbles.Count == tool.maxCount * 2 / 3)
        {
            hairStage = 3;
        }
        else if (tool.bubbles.Count == tool.maxCount)
        {
            hairStage = 4;
        }
        if (hairStage != 255)
        {
            ResourcesLoader.Instance.loadStreamingAssets<Sprite>(GameData.Instance.projectPrivateSymbol + "/L4MakeEz/hair/" + hairStage + ".png", delegate (UnityEngine.Object obj) {
                if (obj != null)
                {
                    _hairTemp.sprite = (obj as Sprite);
                }
            });
        }
    }
    /// <summary>
    /// Gives tool1_1 this tool's bubble list, so the remove step works on the same bubbles, then
    /// starts the swap to tool1_1.
    /// </summary>
    public void onTool1_2BubbleFinish(BubbleTool tool)
    {
        onTool1_2End();
        BaseTool bubbleRemoveTool = _UICanver.getTool("tool1_1");
        bubbleRemoveTool.GetComponent<BubbleRemoveTool>()._bubble = tool.bubbles;
        StartCoroutine(enableTool1_2());
    }
    /// <summary>
    /// After 0.5 s turns off dragging on tool1_2 and waits a frame. It then shrinks tool1_2 with
    /// InBack, and only when that ends does showTool1_1 grow tool1_1 in.
    /// </summary>
    IEnumerator enableTool1_2()
    {
        yield return new WaitForSeconds(0.5f);
        BaseTool currentTool = _UICanver.getTool("tool1_2");
        currentTool.transform.GetComponent<UGUIDrag>().enabled = false;
        yield return new WaitForEndOfFrame();
        currentTool.transform.DOScale(0, 0.4f).SetEase(Ease.InBack).OnComplete(showTool1_1);
    }
    void showTool1_1()
    {
        BaseTool nextTool = _UICanver.getTool("tool1_1");
        nextTool.transform.DOScale(1, 0.4f).SetEase(Ease.OutBack);
    }
    /// <summary>
    /// Same swap pattern one step further: tool1_1 shrinks out and tool1 grows in.
    /// </summary>
    public void onBubbleRemoveFinish(BubbleRemoveTool tool)
    {
        onTool1_2End();
        StartCoroutine(enableTool1_1());
    }
    IEnumerator enableTool1_1()
    {
        yield return new WaitForSeconds(0.5f);
        BaseTool currentTool = _UICanver.getTool("tool1_1");
        currentTool.transform.GetComponent<UGUIDrag>().enabled = false;
        yield return new WaitForEndOfFrame();
        currentTool.transform.DOScale(0, 0.4f).SetEase(Ease.InBack).OnComplete(showTool1);
    }
    void showTool1()
    {
        BaseTool nextTool = _UICanver.getTool("tool1");
        nextTool.transform.DOScale(1, 0.4f).SetEase(Ease.OutBack);
    }
    /// <summary>
    /// The stage counts down as the dryer advances: CurrentChangeNum 1 loads 3.png, 2 loads 2.png
    /// and 3 loads 1.png. At 4 the stage is 0, the wet hair sprite object is destroyed and the
    /// parent's own mesh is shown.
    /// </summary>
    public void onTool1DryerHair(T1DragCheck tool)
    {
        int hairStage = 255;
        hairStage = 4-tool.CurrentChangeNum;
        if (hairStage != 0)
        {
            ResourcesLoader.Instance.loadStreamingAssets<Sprite>(GameData.Instance.projectPrivateSymbol + "/L4MakeEz/hair/" + hairStage + ".png", delegate (UnityEngine.Object obj) {
                if (obj != null)
                {
                    _hairTemp.sprite = (obj as Sprite);
                }
            });
        }
        else
        {
            _hairTemp.transform.parent.GetComponent<MeshRenderer>().enabled = true;
            Destroy(_hairTemp.gameObject);
        }
    }
    /// <summary>
    /// Ends the whole tool1 chain: undoes the zoom, plays praise, then locks tool1 and checks
    /// whether every tool is done.
    /// </summary>
    public void onTool1AllFinish()
    {
        onTool1_2End();
        AudioManager.Instance.PlaySoundEffect(GameData.Instance.projectPrivateSymbol + "/Level_4/Awesome", 1, 0,true);
        StartCoroutine(enableTool1());
    }
    
    IEnumerator enableTool1()
    {
        yield return new WaitForSeconds(0.5f);
        BaseTool currentTool = _UICanver.getTool("tool1");
        currentTool.transform.GetComponent<UGUIDrag>().enabled = false;
        checkToolFinish();
    }
    /// <summary>
    /// Opens the smell minigame and routes its result to the bool overload of onTool2Finish.
    /// </summary>
    public void onTool2_1Hover()
    {
        GameObject minigame = SmellyMiniGame.ShowMiniGame();
        minigame.GetComponent<SmellyMiniGame>()._CallBack = onTool2Finish;
    }
    /// <summary>
    /// Only a successful minigame advances. On failure tool2_1 stays as it is and can be used
    /// again.
    /// </summary>
    void onTool2Finish(bool isfinish)
    {
        if(isfinish)
        {
            StartCoroutine(enableTool2_1());
        }
    }
    /// <summary>
    /// Marks tool2_1 finished first, then after 0.5 s locks its drag and swaps it out for tool2.
    /// </summary>
    IEnumerator enableTool2_1()
    {
        yield return new WaitForEndOfFrame();
        BaseTool tool2_1 = _UICanver.getTool("tool2_1");
        tool2_1.finishTool();
        yield return new WaitForSeconds(0.5f);
        tool2_1.transform.GetComponent<UGUIDrag>().enabled = false;
        tool2_1.transform.DOScale(0, 0.4f).SetEase(Ease.InBack).OnComplete(showTool2);
    }
    void showTool2()
    {
        BaseTool nextTool = _UICanver.getTool("tool2");
        nextTool.transform.DOScale(1, 0.4f).SetEase(Ease.OutBack);
    }
    public void onTool2Hover()
    {
        AudioManager.Instance.PlaySoundEffect(GameData.Instance.projectPrivateSymbol + "/Level_4/Oh", 1, 0,true);
    }
    /// <summary>
    /// Parameterless overload, separate from the minigame callback above; it only locks tool2 and
    /// runs the all-done check.
    /// </summary>
    public void onTool2Finish()
    {
        StartCoroutine(enableTool2());
    }
    IEnumerator enableTool2()
    {
        yield return new WaitForSeconds(0.5f);
        BaseTool currentTool = _UICanver.getTool("tool2");
        currentTool.transform.GetComponent<UGUIDrag>().enabled = false;
        checkToolFinish();
    }
    public void onTool3Hover()
    {
        GameObject minigame = SockMiniGame.ShowMiniGame();
        minigame.GetComponent<SockMiniGame>()._CallBack = onTool3Finish;
    }
    /// <summary>
    /// On success tool3 is finished, but the sock sprite is shown only if tool4 is not finished
    /// yet. OnTool4Hover hides the sock when it changes the body, so doing tool4 first keeps the
    /// sock hidden.
    /// </summary>
    void onTool3Finish(bool isfinish)
    {
        if (isfinish)
        {
            StartCoroutine(enableTool3());
            BaseTool tool4 = _UICanver.getTool("tool4");
            if (!tool4.toolFinished)
            {
                _sockSpr.enabled = true;
            }
        }
    }
    IEnumerator enableTool3()
    {
        yield return new WaitForEndOfFrame();
        BaseTool tool3 = _UICanver.getTool("tool3");
        tool3.finishTool();
        yield return new WaitForSeconds(0.5f);
        tool3.transform.GetComponent<UGUIDrag>().enabled = false;
        checkToolFinish();
    }
    /// <summary>
    /// Switches the body from bath to the uniform textures, hides the sock and finishes tool4.
    /// </summary>
    public void OnTool4Hover()
    {
        setBathOrUniform(false);
        _sockSpr.enabled = false;
        StartCoroutine(enableTool4());
    }
    IEnumerator enableTool4()
    {
        yield return new WaitForEndOfFrame();
        BaseTool tool4 = _UICanver.getTool("tool4");
        tool4.finishTool();
        yield return new WaitForSeconds(0.5f);
        tool4.transform.GetComponent<UGUIDrag>().enabled = false;
        checkToolFinish();
    }
    /// <summary>
    /// Opens the clip minigame. clipBox_1 sets handDirection to -1 and any other box sets 1, so the
    /// hand faces the box that was hit.
    /// </summary>
    public void OnTool5Hover(L4DragTool tool)
    {
        GameObject minigame = ClipMiniGame.ShowMiniGame();
        minigame.GetComponent<ClipMiniGame>()._CallBack = onTool5Finish;
        if(tool.colname=="clipBox_1")
        {
            minigame.GetComponent<ClipMiniGame>().handDirection = -1;
        }
        else
        {
            minigame.GetComponent<ClipMiniGame>().handDirection = 1;
        }
        AudioManager.Instance.PlaySoundEffect(GameData.Instance.projectPrivateSymbol + "/Level_4/choose your favorite fruit", 1, .6f,true);
    }
    /// <summary>
    /// A success counts toward the two clips. A failure enables the collider for the box that was
    /// tried, index 0 for clipBox_1 and index 1 otherwise, so that box can be hit again.
    /// </summary>
    void onTool5Finish(bool isfinish)
    {
        if (isfinish)
        {
            handclipNum++;
            if (handclipNum>=2)
            {
                StartCoroutine(enableTool5());
            }
        }
        else
        {
            L4DragTool tool5 = _UICanver.getTool("tool5") as L4DragTool;
            if(tool5.colname=="clipBox_1")
            {
                tool5.colliders[0].enabled = true;
            }
            else
            {
                tool5.colliders[1].enabled = true;
            }
        }
    }
    IEnumerator enableTool5()
    {
        yield return new WaitForEndOfFrame();
        BaseTool tool5 = _UICanver.getTool("tool5");
        tool5.finishTool();
        yield return new WaitForSeconds(0.5f);
        tool5.transform.GetComponent<UGUIDrag>().enabled = false;
        checkToolFinish();
    }
    /// <summary>
    /// Checks tool1 to tool5 (i runs 1..5). The ending starts only on the call that finds all five
    /// finished, so tools can be completed in any order.
    /// </summary>
    void checkToolFinish()
    {
        bool isfinishAll = true;
        for (int i=1;i<6;i++)
        {
            BaseTool toolfinish = _UICanver.getTool("tool"+i);
            if(!toolfinish.toolFinished)
            {
                isfinishAll = false;
            }
        }
        if(isfinishAll)
        {
            AudioManager.Instance.PlaySoundEffect(GameData.Instance.projectPrivateSymbol + "/Level_4/Ready to go", 1, 0,true);
            toolsPlate.hideTools(0.3f);
            secondTools.hideTools(0);
            UIButtonShow.HideUIButton();
            shineshite();
        }
    }
    /// <summary>
    /// The overlay fades to opaque over 0.5 s after a 1.5 s delay, and only then does setModelToBar
    /// run. Meanwhile delaySetData swaps sprites behind it.
    /// </summary>
    void shineshite()
    {
        _shineWhite.gameObject.SetActive(true);
        _shineWhite.DOFade(1, 0.5f).SetDelay(1.5f).OnComplete(setModelToBar);
        StartCoroutine(delaySetData());
    }
    /// <summary>
    /// Eye lens and back hair are always loaded. Necklace and eye shadow are skipped when DressData
    /// returns 255 for them. The loads are spread over frames and a 0.5 s wait rather than issued
    /// together.
    /// </summary>
    IEnumerator delaySetData()
    {
        yield return new WaitForEndOfFrame();
        ResourcesLoader.Instance.loadStreamingAssets<Sprite>(GameData.Instance.projectPrivateSymbol + "/L1IsDress/EyeLens/" + DressData.Instance.getdata("eyelens")+".png", delegate (UnityEngine.Object obj) {
            if (obj != null)
            {
                _eyelensSpr.sprite = (obj as Sprite);
            }
        });
        if(DressData.Instance.getdata("necklace")!=255)
        {
            ResourcesLoader.Instance.loadStreamingAssets<Sprite>(GameData.Instance.projectPrivateSymbol + "/L1IsDress/Necklace/" + DressData.Instance.getdata("necklace") + ".png", delegate (UnityEngine.Object obj) {
                if (obj != null)
                {
                    _necklaceSpr.sprite = (obj as Sprite);
                }
            });
        }
        yield return new WaitForSeconds(0.5f);
        if (DressData.Instance.getdata("EyeShadow") != 255)
        {
            ResourcesLoader.Instance.loadStreamingAssets<Sprite>(GameData.Instance.projectPrivateSymbol + "/L2DatePre/eyeShadowO/" + DressData.Instance.getdata("EyeShadow") + ".png", delegate (UnityEngine.Object obj) {
                if (obj != null)
                {
                    _eyeshadowOSpr.sprite = (obj as Sprite);
                }
            });
            ResourcesLoader.Instance.loadStreamingAssets<Sprite>(GameData.Instance.projectPrivateSymbol + "/L2DatePre/eyeShadowC/" + DressData.Instance.getdata("EyeShadow") + ".png", delegate (UnityEngine.Object obj) {
                if (obj != null)
                {
                    _eyeshadowCSpr.sprite = (obj as Sprite);
                }
            });
        }
        yield return new WaitForEndOfFrame();
        ResourcesLoader.Instance.loadStreamingAssets<Sprite>(GameData.Instance.projectPrivateSymbol + "/L2DatePre/hair/final_2.png", delegate (UnityEngine.Object obj) {
            if (obj != null)
            {
                _backHair.sprite = (obj as Sprite);
            }
        });
        ResourcesLoader.Instance.loadStreamingAssets<Texture2D>(GameData.Instance.projectPrivateSymbol + "/L2DatePre/hair/final_1.png", delegate (UnityEngine.Object obj) {
            if (obj != null)
            {
                _isMainModel.ChangeSpriteMesh("头发_0", ((obj as Texture2D)), _defaultmat, true);
            }
        });
    }
    /// <summary>
    /// Reparents the model under _ezPath at zero offset and unit scale, and resets the path's
    /// parent position, all while the screen is white. The overlay then fades out after 1.5 s and
    /// the first dialog starts.
    /// </summary>
    void setModelToBar()
    {
        _ezModel.transform.SetParent(_ezPath);
        _ezModel.transform.localPosition = Vector3.zero;
        _ezModel.transform.localScale = Vector3.one;
        _ezPath.parent.localPosition = Vector3.zero;
        StartCoroutine(loadbarbg());
        _shineWhite.DOFade(0, 0.5f).SetDelay(1.5f).OnComplete(()=> { showDialog(); _shineWhite.gameObject.SetActive(false); });
        _isMainModel.animator.Play("M4_酒吧0standby");
        AudioManager.Instance.PlayBgMusic(GameData.Instance.projectPrivateSymbol + "/BGM/lv1", true, true);
    }
    IEnumerator loadbarbg()
    {
        yield return new WaitForEndOfFrame();
        ResourcesLoader.Instance.loadStreamingAssets<Sprite>(GameData.Instance.projectPrivateSymbol + "/L1IsDress/bar/bar_1.png", delegate (UnityEngine.Object obj) {
            if (obj != null)
            {
                _barBg.sprite = (obj as Sprite);
            }
        });
        ResourcesLoader.Instance.loadStreamingAssets<Sprite>(GameData.Instance.projectPrivateSymbol + "/L1IsDress/bar/bar_2.png", delegate (UnityEngine.Object obj) {
            if (obj != null)
            {
                _barTable.sprite = (obj as Sprite);
            }
        });
    }
    void showDialog()
    {
        DialogPopManager.Show(GameData.Instance.projectPrivateSymbol + "/DialogConfigLevel_4_2",dialogFinish,dialogPlayCallB, dialogStopCallB);
    }
    /// <summary>
    /// Step 1 of the first dialog plays the model's first bar animation; other steps change
    /// nothing.
    /// </summary>
    void dialogPlayCallB(int step)
    {
        if(step==1)
        {
            _ezModel.animator.CrossFade("M4酒吧1",0.2f);
        }
    }
    void dialogStopCallB(int step)
    {
    }
    /// <summary>
    /// Offers two answers after the first dialog. dialogChooseCall receives true for the first and
    /// false for the second.
    /// </summary>
    void dialogFinish()
    {
        DialogChooseContral control = DialogChooseContral.ShowDialogChoose();
        control.setWords("Why? You are scared of it ruining your career?", "I get it. But don’t you want to be with me?");
        control._Callback = dialogChooseCall;
    }
    /// <summary>
    /// The two answers load different dialog configs, but both use the same step callbacks and both
    /// end the level.
    /// </summary>
    void dialogChooseCall(bool one_two)
    {
        if(one_two)
        {
            DialogPopManager.Show(GameData.Instance.projectPrivateSymbol + "/DialogConfigLevel_4_3", dialogFinish1, dialogPlayCallB1, dialogStopCallB1);
        }
        else
        {
            DialogPopManager.Show(GameData.Instance.projectPrivateSymbol + "/DialogConfigLevel_4_4", dialogFinish1, dialogPlayCallB1, dialogStopCallB1);
        }
    }
    /// <summary>
    /// Maps dialog steps 1 to 6 to animations on the two models. Any other step leaves the
    /// animations as they are.
    /// </summary>
    void dialogPlayCallB1(int step)
    {
        switch (step)
        {
            case 1:
                _isMainModel.animator.CrossFade("M4_酒吧1",0.1f);
                break;
            case 2:
                _ezModel.animator.CrossFade("M4酒吧2",0.1f);
                break;
            case 3:
                _isMainModel.animator.CrossFade("M4_酒吧1下一句", 0.1f);
                break;
            case 4:
                _isMainModel.animator.CrossFade("M4_酒吧2下一句", 0.1f);
                break;
            case 5:
                _ezModel.animator.CrossFade("M4酒吧3_1", 0.1f);
                break;
            case 6:
                _ezModel.animator.CrossFade("M4酒吧3_2", 0.1f);
                break;

        }
    }
    void dialogStopCallB1(int step)
    {
    }
    void dialogFinish1()
    {
        LevelAllFinish();
    }
    void LevelAllFinish()
    {
        StartCoroutine(levelFinish());
    }
    /// <summary>
    /// Waits 1.6 s, frees the level atlas, shows finish particles, saves the character's map
    /// position for the current level and loads the Map scene.
    /// </summary>
    IEnumerator levelFinish()
    {
        yield return new WaitForSeconds(1.6f);
        AtlasResourceManager.Instance.unloadAtlasResources("L4Dinner");
        showParticlesLevel(_UICanver.transform.position);
        GameData.Instance.setCharacterPosition(GameData.Instance.CurrentLevelId);
        MySceneManager.Instance.replaceSceneNoAds("Map", true, 1.9f, true);
        AudioManager.Instance.PlaySoundEffect(GameData.Instance.projectPrivateSymbol + "/UI/levelFinish", 1, 0, true);
    }
    /// <summary>
    /// Parents the particles under /Canvas with worldPositionStays false, so the prefab keeps its
    /// own local placement.
    /// </summary>
    protected void showParticlesLevel(Vector3 pos)
    {
        GameObject particles = GameObject.Instantiate(Resources.Load<GameObject>(GameData.Instance.projectPrivateSymbol + "/particles_finishlevel"));
        particles.transform.SetParent(GameObject.Find("/Canvas").transform, false);
    }
    /// <summary>
    /// Returns, in atlas order, the atlas entries whose names start with tType. It reads the
    /// L4Dinner atlas, which levelFinish unloads, so it must be used before that.
    /// </summary>
    public List<Sprite> get2ndToolsSprite(string tType)
    {
        UnityEngine.Object[] objects = AtlasResourceManager.Instance.getAtlasResource("L4Dinner");
        List<Sprite> sps = new List<Sprite>();
        for (int i=0;i<objects.Length;i++)
        {
            if(objects[i].name.StartsWith(tType))
            {
                sps.Add(objects[i] as Sprite);
            }
        }
        return sps;
    }
}
