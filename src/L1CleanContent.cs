/*
 * Runs the level-one dress-up scene from the intro talk to the return to the map. After the intro
 * talk, the tool plate pops up. Tools tool1, tool1_1 and tool2 dress a half-body model, while
 * tool3 to tool5 stay masked and undraggable until that half is done. Hovering a tool opens either
 * a second panel of variant icons or a mini-game; pasting a variant records it in DressData and
 * swaps the matching sprite, and confirming marks the tool finished after a delay. When tool1 to
 * tool5 are all finished, the next button leads to a white flash, the bar scene and branching
 * dialogs whose step callbacks animate the two models.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using DG.Tweening;
using Spine.Unity;
using Bones2D;
using UnityEngine.UI;
using System.Collections;

public class L1CleanContent : MonoBehaviour {
    public L1CleanUI _UICanver;

    public ToolsPlate toolsPlate;
    public SecondTools secondTools;
    /// <summary>
    /// Created on the first paste and afterwards only reparented, so a single highlight frame
    /// follows whichever variant was pasted last.
    /// </summary>
    GameObject selectBorder;
    public UIButtonDown _btnNext;
    public Image _shineWhite;
    public SkeletonAnimation _EzModel;
    public Armature _isMainModel;
    /// <summary>
    /// Set while a paste is applied and cleared 0.3 s later by resetChanging; any paste arriving in
    /// that window is ignored.
    /// </summary>
    bool _ischanging = false;
    bool _play2ndtoolvo  = false;
    /// <summary>
    /// Tool whose second panel is open; set by onToolsHover and cleared by OnSelectPaster.
    /// </summary>
    DragHoverTool _hovertool;
    public SpriteRenderer _eyeLensSpr;
    /// <summary>
    /// This flag, isplaydtool3vo and _isplayedShoes each let their voice line play only on the
    /// first pick of that item kind.
    /// </summary>
    bool _isplayedTool1=false;

    public SpriteRenderer _earringLeftSpr;

    public SpriteRenderer _necklaceSpr;
    bool isplaydtool3vo = false;
    
    public SpriteRenderer _shoesSpr;
    /// <summary>
    /// updataShoes picks one of these two lines, since Random.Range(0, 2) on ints yields 0 or 1.
    /// </summary>
    readonly string[] commonVoShoes = new string[] { "/Level_1/Nice choice", "/Level_1/Really" };
    bool _isplayedShoes=false;

    public SpriteRenderer _bagspr;
    
    
    public SpriteRenderer _barBg;
    public SpriteRenderer _barFrontTable;
    /// <summary>
    /// Parent that the model is moved under for the bar scene in changeEleModelP.
    /// </summary>
    public Transform _ismodelPath;
    void Start () {
        


        StartCoroutine(preHide());
    }
    /// <summary>
    /// Waits past the end of the first frame and a further 0.5 s, so that every Start, including
    /// the one where L1CleanUI collects its tools, has run; otherwise getTool returns null and
    /// setToolEnable does nothing.
    /// </summary>
    IEnumerator preHide()
    {
        yield return new WaitForEndOfFrame();
        yield return new WaitForSeconds(0.5f);

        setToolEnable("tool3", false);
        setToolEnable("tool4", false);
        setToolEnable("tool5", false);

    }



    
    /// <summary>
    /// Entry point of the dressing flow: after 0.3 s the intro talk plays and receives beganPlay as
    /// its finish callback.
    /// </summary>
    public void beganGame()
    {
        StartCoroutine(beganShow());
    }
    IEnumerator beganShow()
    {
        yield return new WaitForSeconds(0.3f);
        L1CrezyTalk talk = transform.GetComponentInChildren<L1CrezyTalk>();
        talk.playTalk();
        // Assigned after playTalk, which is enough because L1CrezyTalk only invokes it once its
        // dialog has ended.
        talk._talkFinishCall = beganPlay;
    }
    void beganPlay()
    {
        AudioManager.Instance.PlaySoundEffect(GameData.Instance.projectPrivateSymbol + "/Level_1/I need to dress up a little", 1);
        UIButtonShow.ShowUIButton();
        toolsPlate.popTools();

        _isMainModel.animator.CrossFade("M1_焦虑2standby", 0.1f);
    }



    
    IEnumerator reset2ndToolVo()
    {
        yield return new WaitForSeconds(3.6f);
        _play2ndtoolvo = false;
    }  

    IEnumerator resetChanging()
    {
        yield return new WaitForSeconds(0.3f);
        _ischanging = false;
    }


    /// <summary>
    /// Swaps the tool plate for a second panel built from the hovered tool's prefab, filling each
    /// clickable slot with an icon, a name, the tool's collider container and a 1-based index, and
    /// subscribing to its paste event.
    /// </summary>
    public void onToolsHover(DragHoverTool toolbase)
    {
        toolsPlate.hideTools();
        _hovertool = toolbase;

        var secondPanel = secondTools.loadSecondTools(GameData.Instance.projectPrivateSymbol + toolbase.get2ndProfab);
        var itemLoader = secondPanel.GetComponent<ToolsImageLoader>() ;
        itemLoader.OnSelectItem += OnSelectPaster;
        string basename = toolbase.get2ndIconName;
        // Icons are matched to slots by position, so the atlas must hold at least as many sprites
        // with this prefix as the panel has slots.
        List<Sprite> tempsprite = get2ndToolsSprite(basename);
        var cols = secondPanel.GetComponentsInChildren<CollisionClickTool>();
        for (var i = 0; i < cols.Length; i++)
        {
            var tCol = cols[i];
            tCol.tool_default_Image.sprite = tempsprite[i];
            // This name, for example the base name followed by "3", also becomes the lock id
            // through get2ndToolLockId.
            tCol.name = basename + i;
            tCol.collidersContainer = toolbase.collidersContainer;
            tCol.updateContainer();
            // One-based so that the first slot loads variant file 1.png in the updata methods.
            tCol.toolIndex = i + 1;
            tCol.OnPastered += onToolsPastered;

            // Every odd slot (i = 1, 3, 5, which are indexes 2, 4, 6) goes through the store lock
            // check.
            if (i % 2 == 1)
            {
                string tlockId = _UICanver.get2ndToolLockId(tCol);
                _UICanver.lockTool(tCol, tlockId, StoreManager.MiniStoreType.DECORATION);
            }
        }
        secondTools.popTools();
    }
    public void onToolsPastered(CollisionClickTool tool, Collider2D col)
    {
        if (!_ischanging)
        {
            _ischanging = true;

            // The border is placed 15 units below the slot's origin at unit scale in both
            // branches.
            if (selectBorder)
            {           
                selectBorder.transform.SetParent(tool.transform);
                selectBorder.transform.localScale = new Vector3(1, 1, 1);
                selectBorder.transform.localPosition = new Vector3(0, -15, 0);

            }
            else
            {
                var sprirte = Resources.Load<Sprite>(GameData.Instance.projectPrivateSymbol + "/border_");
                selectBorder = new GameObject(GameData.Instance.projectPrivateSymbol + "/border_");
                selectBorder.AddComponent<Image>().sprite = sprirte;
                selectBorder.transform.SetParent(tool.transform);
                selectBorder.transform.localScale = new Vector3(1, 1, 1);
                selectBorder.transform.localPosition = new Vector3(0, -15, 0);
            }
            var itemLoader = secondTools.GetComponentInChildren<ToolsImageLoader>();
            if (itemLoader != null)
            {
                itemLoader.showSelectBtn();
            }

            var tbname = tool.toolName;

            // The tool name prefix picks which body sprite to swap; a slot with any other prefix
            // only moves the border and shows the select button.
            if (tbname.StartsWith("eyelens"))
            {
                updataEyelens(tool.toolIndex);
            }
            else if (tbname.StartsWith("necklace"))
            {
                updataNeckLace(tool.toolIndex);
            }
            else if (tbname.StartsWith("shose"))
            {
                updataShoes(tool.toolIndex);
            }

            StartCoroutine(resetChanging());
        }
    }

    /// <summary>
    /// Confirms the current selection: closes the second panel, turns the hovered tool's colliders
    /// back on, returns to the tool plate and finishes the tool 1.1 s later.
    /// </summary>
    void OnSelectPaster()
    {
        secondTools.hideTools();
        var cols = _hovertool.collidersContainer.GetComponentsInChildren<Collider2D>();
        foreach (var col in cols)
        {
            col.enabled = true;
        }
        toolsPlate.popTools();
        // The tool name is read before _hovertool is cleared, because the coroutine arguments are
        // evaluated when it starts.
        StartCoroutine(delayFinish(_hovertool.toolName, 1.1f));
        _hovertool = null;
    }
    /// <summary>
    /// Finishing tool1_1 can complete the half model, so that check runs first; the full check runs
    /// for every tool.
    /// </summary>
    IEnumerator delayFinish(string toolName, float delay)
    {
        yield return new WaitForSeconds(delay);
        var tool = _UICanver.getTool(toolName);
        if (tool != null)
        {
            tool.finishTool();
        }
        if (toolName == "tool1_1")
        {
            checkHalfModelFinish();
        }
        checkAllToolfinish();
    }




    public   void onwaterdragbegan()
    {
        _isMainModel.animator.CrossFade("M1_焦虑2standbyOpenEye", 0.1f);  
    }
    public   void onwaterdragend()
    {   
        _isMainModel.animator.CrossFade("M1_焦虑2standby", 0.1f);  
    }
    public  void onWaterDropOnce()
    {
        AudioManager.Instance.PlaySoundEffect("Dug1001/Level_1/a bit cool",1,0.4f);
    }
    /// <summary>
    /// After 1 s the model returns to standby and tool1 is finished; 0.2 s later its drag is
    /// disabled and it shrinks away while tool1_1 grows in after a 0.3 s delay.
    /// </summary>
    public void tool1Finish()
    {
        StartCoroutine(enableTool1());
    }
    IEnumerator enableTool1()
    {
        yield return new WaitForSeconds(1f);

        _isMainModel.animator.CrossFade("M1_焦虑2standby", 0.1f);  

        var tool1 =  _UICanver.getTool("tool1");
        tool1.finishTool();

        yield return new WaitForSeconds(0.2f);
        tool1.transform.GetComponent<UGUIDrag>().enabled = false;
        tool1.transform.DOScale(Vector3.zero, 0.4f).SetEase(Ease.InBack);

       
        showEyeLensTool();
    }
    void showEyeLensTool()
    {
        var tool1_1 =  _UICanver.getTool("tool1_1");
        tool1_1.transform.DOScale(Vector3.one, 0.4f).SetDelay(0.3f).SetEase(Ease.OutBack);
    }

    /// <summary>
    /// Stores the choice under "eyelens" at once, while the sprite is assigned only in the loader
    /// callback and is left unchanged if that callback gets null.
    /// </summary>
    void updataEyelens(int indext)
    {
        DressData.Instance.setData("eyelens", indext);

        ResourcesLoader.Instance.loadStreamingAssets<Sprite>(GameData.Instance.projectPrivateSymbol + "/L1IsDress/EyeLens/" + indext + ".png",obj => {
             if (obj!=null)
                 {
                    var spr = obj as Sprite;
                    
                    _eyeLensSpr.sprite = spr;
                 }
        });
         
         if (_isplayedTool1==false)
         {
             _isplayedTool1=true;
            AudioManager.Instance.PlaySoundEffect(GameData.Instance.projectPrivateSymbol + "/Level_1/I like this color");
         }
    }



    
    /// <summary>
    /// Tool2 uses a mini-game instead of a second panel; its callback reports whether the game was
    /// really finished.
    /// </summary>
    public void OnTool2Hover()
    {
        var miniGame = EarringMiniGame.ShowMiniGame();
        miniGame.GetComponent<EarringMiniGame>()._CallBack = OnTool2Finish;
        AudioManager.Instance.PlaySoundEffect(GameData.Instance.projectPrivateSymbol + "/Level_1/my earrings dropped");
    }
    /// <summary>
    /// Only a real finish shows the earrings and finishes the tool; a false result leaves tool2
    /// open for another try.
    /// </summary>
    public void OnTool2Finish(bool _isrealfinish)
    {
        if (_isrealfinish)
        {
            AudioManager.Instance.PlaySoundEffect(GameData.Instance.projectPrivateSymbol + "/Level_1/Perfect! Thank you!");
              StartCoroutine(enableTool2());

               
              _earringLeftSpr.DOFade(1,0.3f);
              // The right earring is found by name as a sibling under the left earring's parent,
              // so both fade to full opacity together.
              _earringLeftSpr.transform.parent.Find("earringRightSpr").GetComponent<SpriteRenderer>().DOFade(1,0.3f);
        }
    }
    IEnumerator enableTool2()
    {
        yield return new WaitForSeconds(0.5f);

        var tool2 =  _UICanver.getTool("tool2");
        tool2.finishTool();
        tool2.transform.GetComponent<UGUIDrag>().enabled = false;
        checkHalfModelFinish();
    } 


    void updataNeckLace(int indext)
    {
        DressData.Instance.setData("necklace", indext);
        ResourcesLoader.Instance.loadStreamingAssets<Sprite>(GameData.Instance.projectPrivateSymbol + "/L1IsDress/Necklace/" + indext + ".png",obj => {
             if (obj!=null)
                 {
                    var spr = obj as Sprite;
                    
                    _necklaceSpr.sprite = spr;
                 }
        });
         
         if (isplaydtool3vo==false)
         {
             isplaydtool3vo=true;
            AudioManager.Instance.PlaySoundEffect(GameData.Instance.projectPrivateSymbol + "/Level_1/love chokers");
         }
    }
    /// <summary>
    /// Checks tool1, tool2 (loop i = 1..2) and tool1_1, all of which must exist, since getTool
    /// returns null for unknown names.
    /// </summary>
    void checkHalfModelFinish()
    {
        bool isfinished = true;
        for (int i = 1; i < 3; i ++)
        {
            BaseTool tool =  _UICanver.getTool("tool" + i);
            if (!tool.toolFinished)
            {
                isfinished = false;
            }
        }
        BaseTool tool1_1 = _UICanver.getTool("tool1_1");
        if (!tool1_1.toolFinished)
        {
            isfinished = false;
        }

        if (isfinished)
        {
            tool1_1.drag.enabled = false;
            // Renaming the button away from btn_Next makes a later press skip the half-to-whole
            // branch in onNextBtnTouch, because that move is started here.
            _btnNext.name = "next_btn";
              StartCoroutine(delayhalffinish());
    

        }

    }
    IEnumerator delayhalffinish()
    {
        yield return new WaitForSeconds(0.5f);
                halfOutWholeIn();
    }

    /// <summary>
    /// Enabling hides the tool's "Mask" child, allows dragging and sets a click sound; disabling
    /// does the reverse and clears the sound. An unknown tool name is ignored.
    /// </summary>
    void setToolEnable(string toolname, bool tActive = true)
    {
        BaseTool tool =  _UICanver.getTool(toolname);
        if (tool != null)
        {
            if (tActive)
            {
                tool.transform.Find("Mask").gameObject.SetActive(false);
                tool.transform.GetComponent<UGUIDrag>().enabled = true;
                tool.clickToolSoundPath = GameData.Instance.projectPrivateSymbol + "/Tools/button36";
            }
            else
            {
                tool.transform.Find("Mask").gameObject.SetActive(true);
                tool.transform.GetComponent<UGUIDrag>().enabled = false;
                tool.clickToolSoundPath = string.Empty;
            }
        }
    }


    /// <summary>
    /// A button still named btn_Next swaps to the whole model and renames itself. Any other name
    /// ends dressing and starts the white flash into the bar scene.
    /// </summary>
    void onNextBtnTouch(GameObject obj)
    {
        if (obj.name == "btn_Next")
        {
            _btnNext.transform.DOScale(Vector3.zero, 0.5f).SetDelay(0.8f).SetEase(Ease.InBack);
            halfOutWholeIn();
            var tool1_1 =  _UICanver.getTool("tool1_1");
            tool1_1.drag.enabled = false;
            obj.name = "next_btn";

        }
        else 
        {
            toolsPlate.hideTools(0);
            secondTools.hideTools(0);
            UIButtonShow.HideUIButton();

            shineWhite();
            _btnNext.transform.DOScale(Vector3.zero, 0.5f).SetDelay(0.8f).SetEase(Ease.InBack);
        }
        // The listener is dropped after each press, and checkAllToolfinish adds it again when it
        // shows the button.
        _btnNext.RemoveListener(onNextBtnTouch);
    }

    /// <summary>
    /// Slides the model 10 units to the right over 0.6 s, and only then rescales and repositions it
    /// in wholeModelIn.
    /// </summary>
    void halfOutWholeIn()
    {
        _isMainModel.transform.DOLocalMoveX(_isMainModel.transform.localPosition.x + 10, 0.6f).OnComplete(wholeModelIn);
    }
    /// <summary>
    /// At scale 0.55 the model is raised by 12.6 and slid to x = 0.4, and tool3 to tool5 become
    /// usable.
    /// </summary>
    void wholeModelIn()
    {
        _isMainModel.transform.localScale = new Vector3(0.55f, 0.55f, 0.55f);
        _isMainModel.transform.localPosition += new Vector3(0, 12.6f, 0);
        _isMainModel.transform.DOLocalMoveX(0.4f, 0.7f);

        setToolEnable("tool3", true);
        setToolEnable("tool4", true);
        setToolEnable("tool5", true);

    }





    void updataShoes(int indext)
    {
        DressData.Instance.setData("shoes", indext);
        ResourcesLoader.Instance.loadStreamingAssets<Sprite>(GameData.Instance.projectPrivateSymbol + "/L1IsDress/Shoes/" + indext + ".png",obj => {
             if (obj!=null)
                 {
                    var spr = obj as Sprite;
                    
                    _shoesSpr.sprite = spr;
                 }
        });


              
        if (_isplayedShoes==false)
        {
            _isplayedShoes=true;
            AudioManager.Instance.PlaySoundEffect(GameData.Instance.projectPrivateSymbol + commonVoShoes[UnityEngine.Random.Range(0, 2)]);
        }
    }

    /// <summary>
    /// Tool5 also uses a mini-game; only a true result fades the bag in and finishes the tool.
    /// </summary>
    public void onTool5Hover(L5DragTool tool)
    {
        var miniGame = BagMiniGame.ShowMiniGame();
        miniGame.GetComponent<BagMiniGame>()._CallBack = ontool5finish;
    }
    void ontool5finish(bool isfinish)
    {
        if (isfinish)
        {
            StartCoroutine(enableTool5());
             
            _bagspr.DOFade(1,0.1f);
        }
    }
    /// <summary>
    /// The tool is finished at the end of the frame, but dragging stays on for another second
    /// before the full completion check.
    /// </summary>
    IEnumerator enableTool5()
    {
        yield return new WaitForEndOfFrame();
        BaseTool tool5 =  _UICanver.getTool("tool5");
        tool5.finishTool();
        yield return new WaitForSeconds(1.0f);
        tool5.transform.GetComponent<UGUIDrag>().enabled = false; 
        checkAllToolfinish();
    }

    /// <summary>
    /// Fades the white overlay in over 0.5 s after 0.3 s; the scene swap happens behind it in
    /// changeEleModelP.
    /// </summary>
    void shineWhite()
    {
         _shineWhite.gameObject.SetActive(true);
         _shineWhite.DOFade(1f,0.5f).SetDelay(0.3f).OnComplete(changeEleModelP);
    }
    /// <summary>
    /// Loads both bar sprites through callbacks, moves the bar to x = 0, and reparents the model at
    /// the path's origin with scale 0.7. It also starts the looping level music and then fades the
    /// overlay out before the dialog.
    /// </summary>
    void changeEleModelP()
    {
        ResourcesLoader.Instance.loadStreamingAssets<Sprite>(GameData.Instance.projectPrivateSymbol + "/L1IsDress/bar/bar_1.png",obj => {
             if (obj!=null)
                 {
                    var spr = obj as Sprite;
                    
                    _barBg.sprite = spr;
                 }
        });
        ResourcesLoader.Instance.loadStreamingAssets<Sprite>(GameData.Instance.projectPrivateSymbol + "/L1IsDress/bar/bar_2.png",obj => {
             if (obj!=null)
                 {
                    var spr = obj as Sprite;
                    
                    _barFrontTable.sprite = spr;
                 }
        });



        _barBg.transform.parent.DOLocalMoveX(0.0f,0.1f);
        _isMainModel.transform.SetParent(_ismodelPath);
        _isMainModel.transform.localPosition = Vector3.zero;
        _isMainModel.transform.localScale = new Vector3(0.7f, 0.7f, 1.0f);


         AudioManager.Instance.PlayBgMusic(GameData.Instance.projectPrivateSymbol + "/BGM/lv1", true,true);
         _isMainModel.animator.CrossFade("M1_1standby", 0.1f);
         _shineWhite.DOFade(0f, 0.6f).SetDelay(0.5f).OnComplete(dialogshow);
    }




    /// <summary>
    /// The overlay is deactivated before the bar dialog so it no longer covers the scene.
    /// </summary>
    void dialogshow()
    {

        _shineWhite.gameObject.SetActive(false);
        //------begin--dialog
        DialogPopManager.Show(GameData.Instance.projectPrivateSymbol + "/DialogConfigLevel_1_2", dialogFinish, dialogPlayCallB, dialogStopCallB);
    }
    /// <summary>
    /// DialogPopManager passes the step number; only step 1 changes the model's animation here.
    /// </summary>
    void dialogPlayCallB(int step)
    {
        switch (step)
        {
            case 1:
                _isMainModel.animator.CrossFade("M1_酒吧1", 0.1f);
            break;
        }
    }
    void dialogStopCallB(int step)
    {
        switch (step)
        {
            case 1:
                _isMainModel.animator.CrossFade("M1_酒吧1_3_4_5_6_8standby", 0.1f);
            break;
        }
    }
    /// <summary>
    /// Offers two replies; the callback receives true for the first one and false for the second.
    /// </summary>
    void dialogFinish()
    {
        var dialogChoose = DialogChooseContral.ShowDialogChoose();
        dialogChoose.setWords("God, I love this song.", "Can anyone please change the music? It’s really annoying…");
        dialogChoose._Callback = dialogChooseCall;
    }

    /// <summary>
    /// Both branches play their own dialog config and end in levelFinish.
    /// </summary>
    void dialogChooseCall(bool one_two)
    {
        if (one_two)
        {
            DialogPopManager.Show(GameData.Instance.projectPrivateSymbol + "/DialogConfigLevel_1_3", dialogFinish1, dialogPlayCallB1, dialogStopCallB1);
        }
        else
        {
            DialogPopManager.Show(GameData.Instance.projectPrivateSymbol + "/DialogConfigLevel_1_4", dialogFinish2, dialogPlayCallB2, dialogStopCallB2);
        }
    }
    /// <summary>
    /// Odd and even steps alternate between the Armature model's crossfades and the Spine model's
    /// non-looping track-0 animations, following the dialog's order.
    /// </summary>
    void dialogPlayCallB1(int step)
    {
        switch (step)
        {
            case 1:
                _isMainModel.animator.CrossFade("M1_酒吧3", 0.1f);
            break;
            case 2:
                _EzModel.state.SetAnimation(0, "1", false);
            break;
            case 3:
                _EzModel.state.SetAnimation(0, "2", false);
            break;
            case 4:
                _isMainModel.animator.CrossFade("M1_酒吧6", 0.1f);
            break;
            case 5:
                _EzModel.state.SetAnimation(0, "3", false);
            break;
            case 6:
                _isMainModel.animator.CrossFade("M1_酒吧7", 0.1f);
            break;
            case 7:
                _EzModel.state.SetAnimation(0, "6", false);
            break;
            case 8:
                _isMainModel.animator.CrossFade("M1_酒吧8", 0.1f);
            break;
            case 9:
                _EzModel.state.SetAnimation(0, "7", false);
            break;
            case 10:
                _isMainModel.animator.CrossFade("M1_酒吧8", 0.1f);
            break;
            case 11:
                _EzModel.state.SetAnimation(0, "8", false);
            break;
            case 12:
                _EzModel.state.SetAnimation(0, "9", false);
            break;
            case 13:
                _isMainModel.animator.CrossFade("M1_酒吧9", 0.1f);
            break;
        }
    }
    /// <summary>
    /// Step 1 slides the Spine model's parent in to x = 0; step 12 leaves it looping a shared
    /// standby animation.
    /// </summary>
    void dialogStopCallB1(int step)
    {
        switch (step)
        {
            case 1:
               _EzModel.transform.parent.DOLocalMoveX(0f,0.4f);
            break;
            case 12:
                _EzModel.state.SetAnimation(0, "2/3/4/5/6/7/8/9standby", true);
            break;
        }
    }
    void dialogFinish1()
    {
        StartCoroutine(levelFinish());
    }



    /// <summary>
    /// Mirrors the first branch except for steps 1 to 5, which use other animations, including the
    /// Spine clips 5_1 and 5_2.
    /// </summary>
    void dialogPlayCallB2(int step)
    {
        switch (step)
        {
            case 1:
                _isMainModel.animator.CrossFade("M1_酒吧2", 0.1f);
            break;
            case 2:
                _EzModel.state.SetAnimation(0, "2", false);
            break;
            case 3:
                _isMainModel.animator.CrossFade("M1_酒吧4", 0.1f);
            break;
            case 4:
                _EzModel.state.SetAnimation(0, "5_1", false);
            break;
            case 5:
                _EzModel.state.SetAnimation(0, "5_2", false);
            break;
            case 6:
                _isMainModel.animator.CrossFade("M1_酒吧7", 0.1f);
            break;
            case 7:
                _EzModel.state.SetAnimation(0, "6", false);
            break;
            case 8:
                _isMainModel.animator.CrossFade("M1_酒吧8", 0.1f);
            break;
            case 9:
                _EzModel.state.SetAnimation(0, "7", false);
            break;
            case 10:
                _isMainModel.animator.CrossFade("M1_酒吧8", 0.1f);
            break;
            case 11:
                _EzModel.state.SetAnimation(0, "8", false);
            break;
            case 12:
                _EzModel.state.SetAnimation(0, "9", false);
            break;
            case 13:
                _isMainModel.animator.CrossFade("M1_酒吧9", 0.1f);
            break;
        }
    }
    void dialogStopCallB2(int step)
    {
        switch (step)
        {
            case 1:
                _EzModel.transform.parent.DOLocalMoveX(0f, 0.4f);
            break;
            case 12:
                _EzModel.state.SetAnimation(0, "2/3/4/5/6/7/8/9standby", true);
            break;
        }
    }
    void dialogFinish2()
    {
        StartCoroutine(levelFinish());
    }



    
    /// <summary>
    /// Requires tool1 to tool5 to be finished (loop i = 1..5); tool1_1 is checked only by
    /// checkHalfModelFinish.
    /// </summary>
    public void checkAllToolfinish()
    {
        bool isfinished = true;
        for (int i = 1; i < 6; i ++)
        {
            BaseTool tool =  _UICanver.getTool("tool" + i);
            if (!tool.toolFinished)
            {
                isfinished = false;
            }
        }
        if (isfinished)
        {
            _btnNext.transform.DOScale(Vector3.one, 0.6f).SetEase(Ease.OutBack);
            _btnNext.AddListener(onNextBtnTouch);

        }
    }
    /// <summary>
    /// After 3 s it releases the L1Dress atlas, which get2ndToolsSprite reads, shows the finish
    /// particles, stores the character's map position and switches to the Map scene.
    /// </summary>
    IEnumerator levelFinish()
    {
        yield return new WaitForSeconds(3);

        AtlasResourceManager.Instance.unloadAtlasResources("L1Dress");
        showParticlesLevel(transform.position);

        GameData.Instance.setCharacterPosition(GameData.Instance.CurrentLevelId);
        MySceneManager.Instance.replaceSceneNoAds("Map");
        AudioManager.Instance.PlaySoundEffect(GameData.Instance.projectPrivateSymbol + "/UI/levelFinish");
    }
    /// <summary>
    /// The particles are parented under the root Canvas with their local transform kept.
    /// </summary>
    protected void showParticlesLevel(Vector3 pos)
    {
        GameObject particlesLevel = UnityEngine.Object.Instantiate(UnityEngine.Resources.Load<GameObject>(GameData.Instance.projectPrivateSymbol + "/particles_finishlevel"));
        particlesLevel.transform.SetParent(GameObject.Find("/Canvas").transform, false);
    }
    /// <summary>
    /// Returns the atlas sprites whose names start with the prefix, in atlas order; the list is
    /// empty when none match.
    /// </summary>
    public List<Sprite> get2ndToolsSprite(string tType)
    {
        var objs = AtlasResourceManager.Instance.getAtlasResource("L1Dress");
        List<Sprite> temp = new List<Sprite>();
        for (int i = 0; i < objs.Length; i++)
        {
            if (objs[i].name.StartsWith(tType))
                temp.Add(objs[i] as Sprite);
        }
        return temp;
    }


}
