/*
 * Drives a makeover level in stages. Start puts the model in its sleep clothes, and beganGame
 * plays an intro talk before showing the tool plate with tool4, tool5 and tool6 masked. Tools 1 to
 * 3 each report completion through callbacks that re-check tool1..tool3 and unlock tool4 and
 * tool5. Hovering a paint tool opens a second-tool panel whose pasted items change the eye shadow
 * or lip textures, and confirming the panel finishes that tool 1.1 s later. Once tool1..tool5 are
 * finished the next button appears; tapping it moves the model and enables tool6, whose chain
 * (tool6, then tool6_1) closes the level and loads the Map scene.
 */
using UnityEngine;
using System.Collections;
using System;
using System.Collections.Generic;
using DG.Tweening;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Bones2D;

public class L2SpaEtcScene : MonoBehaviour
{

    /// <summary>
    /// Lookup source for tools by name; most steps below fetch tools through getTool and expect it
    /// to find them.
    /// </summary>
    public L2SpaEtcUIManager _UICanver;
    public ToolsPlate toolsPlate;
	public SecondTools secondTools;

    /// <summary>
    /// Created on the first paste and afterwards only re-parented, so a single border marks the
    /// current selection.
    /// </summary>
    GameObject selectBorder;

    public UIButtonDown _BtnNext;

    public Image _shineWhite;

	FingerTips m_fingerTips;

	public Armature _isMainModel;

    public MeshRenderer[] _mainCloth;

    public SpriteRenderer _eyelensSpr;
    public SpriteRenderer _shoseSpr;
    public SpriteRenderer _necklaceSpr;

    public SpriteRenderer _toothSpr;

    /// <summary>
    /// Set for 0.3 s after a paste (see resetChanging), so paste events arriving inside that window
    /// are ignored.
    /// </summary>
    bool _ischanging = false;

    bool _play2ndtoolvo = false;

    /// <summary>
    /// Paint tool whose second-tool panel is open; set in onToolsHover, then read and cleared in
    /// OnSelectPaster.
    /// </summary>
    MakePaintOnTool _hovertool;

    public MeshRenderer _backHair;

    public Material _defaultmat;

    public RenderTexturePainter _eyeShadowO;
    public RenderTexturePainter _eyeShadowC;

    /// <summary>
    /// Play-once flag, so the tool4 voice line sounds only on the first eye shadow change.
    /// </summary>
    bool _isplayedtool4 = false;

    public RenderTexturePainter _lips;
    /// <summary>
    /// Play-once flag, so a lipstick voice line sounds only on the first lip change.
    /// </summary>
    bool _isplayedtool5 = false;
    
    /// <summary>
    /// Voice lines for the first lipstick change; updataLips picks one of the two at random.
    /// </summary>
    string[] commonVoT5 = new string[]{"/Level_2/Perfect", "/Level_2/Not too bad"};

    /// <summary>
    /// Play-once flag for the tool6_1 hover voice line.
    /// </summary>
    bool _isplay6_1teste = false;
    // Use this for initialization
    void Start()
    {
        preHide();
        
    }


    void preHide() {
        StartCoroutine(prehidemodel());
    }

    /// <summary>
    /// Defers the clothing swap until the end of the first frame instead of running it inside
    /// Start.
    /// </summary>
    IEnumerator prehidemodel() {
        yield return new WaitForEndOfFrame();
        setSleepOrMainCloth(true);
    }

    /// <summary>
    /// true disables every main cloth renderer, activates each one's "Cloth_s" child if it has one,
    /// and loads the eye lens sprite. false reverses the cloth state and loads the shoes sprite and
    /// the necklace sprite.
    /// </summary>
    void setSleepOrMainCloth(bool isSleep) {
        if(isSleep) {
            for (int i = 0; i < _mainCloth.Length; i++)
            {
                _mainCloth[i].enabled = false;
                Transform sleepCloth = _mainCloth[i].transform.Find("Cloth_s");
                if (sleepCloth != null)
                {
                    sleepCloth.gameObject.SetActive(true);
                }
            }
            // Sprites load asynchronously and are picked by the stored dress value, e.g. a stored
            // value of 3 loads ".../EyeLens/3.png"; a null result leaves the current sprite in
            // place.
            ResourcesLoader.Instance.loadStreamingAssets<Sprite>(GameData.Instance.projectPrivateSymbol + "/L1IsDress/EyeLens/" + DressData.Instance.getdata("eyelens") + ".png", (UnityEngine.Object obj) =>
            {
                if (obj != null)
                {
                    _eyelensSpr.sprite = obj as Sprite;
                }
            });
        } else {
            for (int i = 0; i < _mainCloth.Length; i++)
            {
                _mainCloth[i].enabled = true;
                Transform sleepCloth = _mainCloth[i].transform.Find("Cloth_s");
                if (sleepCloth != null)
                {
                    sleepCloth.gameObject.SetActive(false);
                }
            }

            ResourcesLoader.Instance.loadStreamingAssets<Sprite>(GameData.Instance.projectPrivateSymbol + "/L1IsDress/Shoes/" + DressData.Instance.getdata("shoes") + ".png", (UnityEngine.Object obj) =>
            {
                if (obj != null)
                {
                    _shoseSpr.sprite = obj as Sprite;
                }
            });

            // The necklace load is skipped entirely when the stored value is 255, so the renderer
            // keeps whatever sprite it already had.
            if(DressData.Instance.getdata("necklace") != 255) {
                ResourcesLoader.Instance.loadStreamingAssets<Sprite>(GameData.Instance.projectPrivateSymbol + "/L1IsDress/Necklace/" + DressData.Instance.getdata("necklace") + ".png", (UnityEngine.Object obj) =>
                {
                    if (obj != null)
                    {
                        _necklaceSpr.sprite = obj as Sprite;
                    }
                });
            }

        }


    }

  


    void setBtnNext()
    {
        _BtnNext.AddListener(OnNextBtnTouch);
    }

    /// <summary>
    /// Removes itself first, so taps during the shrink tween do nothing. The rename means the
    /// half-to-whole transition runs only for a button still named "btn_next".
    /// </summary>
    void OnNextBtnTouch(GameObject obj)
    {
        _BtnNext.RemoveListener(OnNextBtnTouch);
        obj.transform.DOScale(Vector3.zero, 0.4f).SetEase(Ease.InBack);

        if(obj.name == "btn_next")
        {
            halfOutWholeIn();
            //btn_next finished , set to btnNext
            obj.name = "btnNext";
        }
    }


	#region exstart
	public void beganGame() {
		StartCoroutine(beganShow());
	}

	/// <summary>
	/// Waits 0.3 s after beganGame, then plays the child talk; beganPlay runs only through the
	/// talk's finish callback.
	/// </summary>
	IEnumerator beganShow() {
		yield return new WaitForSeconds(0.3f);

		L2CrezyTalk talk = transform.GetComponentInChildren<L2CrezyTalk>();
		talk.playTalk();

		talk._talkFinishCall = beganPlay;
        
	}

	void beganPlay() {
		

        AudioManager.Instance.PlayBgMusic(GameData.Instance.projectPrivateSymbol + "/BGM/lv2", true,true);
        showGameUI();
	}

	/// <summary>
	/// Tool4, tool5 and tool6 start masked and undraggable; checktool1_3finish and wholeIn unmask
	/// them later.
	/// </summary>
	void showGameUI() {
		UIButtonShow.ShowUIButton();
		toolsPlate.popTools();

        AudioManager.Instance.PlaySoundEffect(GameData.Instance.projectPrivateSymbol + "/Level_2/Well, let me see what I can use", 1f, 0, true);	
        _isMainModel.animator.Play("M1_酒吧6");
        settoolsEnable();
        settoolsEnable();
	}

    void settoolsEnable() {
        setToolEnable("tool4", false);
        setToolEnable("tool5", false);
        setToolEnable("tool6", false);
    }




    /// <summary>
    /// Spawns the star particle prefab under the root "/Canvas" at a world position and plays the
    /// shiny sound; used as the success effect for tools 1 and 3.
    /// </summary>
    protected void showToolParticles(Vector3 pos)
    {
        GameObject paritcles = GameObject.Instantiate<GameObject>(Resources.Load<GameObject>(GameData.Instance.projectPrivateSymbol + "/1toolstar"));
        paritcles.transform.SetParent(GameObject.Find("/Canvas").transform, false);
        paritcles.transform.position = pos;
        AudioManager.Instance.PlaySoundEffect(GameData.Instance.projectPrivateSymbol + "/UI/shiny", 1f, 0, true);
    }
	#endregion
	#region tool
	#region tool1
	public void OnTool1Began()
	{
		//show teeth;
        _toothSpr.enabled = true;
	}
	public void OnTool1End()
	{
	}

	/// <summary>
	/// Each bubble the tool added shrinks after 0.2 s and is destroyed when its 0.3 s tween ends.
	/// The teeth stay visible until enableTool1 hides them 0.5 s later.
	/// </summary>
	public void OnTool1BubbleAddFinish(BubbleTool tool)
	{
		for (int i = 0; i < tool.bubbles.Count; i++)
		{
			removeToothbubble(tool.bubbles[i]);
		}
		showToolParticles(_toothSpr.transform.position);
		StartCoroutine(enableTool1());

	}

	void removeToothbubble(Transform tras)
	{
		tras.DOScale(Vector3.zero, 0.3f).SetDelay(0.2f).OnComplete(delegate ()
		{
			Destroy(tras.gameObject);

		});
	}


    /// <summary>
    /// Hides the teeth and disables dragging on tool1 so it cannot be used again, then re-checks
    /// whether tools 1 to 3 are done.
    /// </summary>
    IEnumerator enableTool1() {
        yield return new WaitForSeconds(0.5f);
        _toothSpr.enabled = false;
        BaseTool tool = _UICanver.getTool("tool1");
        tool.transform.GetComponent<UGUIDrag>().enabled = false;
        checktool1_3finish();
    }
	#endregion

    public void onTool2finish() {
        StartCoroutine(enableTool2());
    }

	/// <summary>
	/// Same as enableTool1, but for tool2, running 0.5 s after onTool2finish.
	/// </summary>
	IEnumerator enableTool2() {
		yield return new WaitForSeconds(0.5f);
		BaseTool tool = _UICanver.getTool("tool2");
		tool.transform.GetComponent<UGUIDrag>().enabled = false;
		checktool1_3finish();
	}




	/// <summary>
	/// Checks tool1, tool2 and tool3 (i runs 1 to 3) and unmasks tool4 and tool5 only when all
	/// three report toolFinished. It is called after each of the three, so whichever finishes last
	/// triggers the unlock.
	/// </summary>
	void checktool1_3finish()
	{
		bool allfinished = true;
		for (int i = 1; i < 4; ++i)
		{
			BaseTool _tool = _UICanver.getTool("tool" + i);
			if (_tool.toolFinished == false)
			{
				allfinished = false;
			}
		}
		if (allfinished)
		{
			// check out tool
			setToolEnable("tool4", true);
            setToolEnable("tool5", true);

        }
	}

    /// <summary>
    /// Enabling hides the "Mask" child, allows dragging and sets the click sound; disabling shows
    /// the mask, blocks dragging and clears the sound. An unknown name is ignored, but a found tool
    /// needs a "Mask" child and a UGUIDrag.
    /// </summary>
    void setToolEnable(string toolname, bool tActive = true)
    {
        BaseTool _tool = _UICanver.getTool(toolname);
        if (_tool != null)
        {
            if (tActive)
            {
                _tool.transform.Find("Mask").gameObject.SetActive(false);
                _tool.GetComponent<UGUIDrag>().enabled = true;
                _tool.clickToolSoundPath = GameData.Instance.projectPrivateSymbol + "/Tools/button36";

            }
            else
            {
                _tool.transform.Find("Mask").gameObject.SetActive(true);
                _tool.GetComponent<UGUIDrag>().enabled = false;
                _tool.clickToolSoundPath = string.Empty;
            }

        }
    }
    IEnumerator reset2ndToolVo()
    {
        yield return new WaitForSeconds(3.6f);
        _play2ndtoolvo = false;
    }


    /// <summary>
    /// Clears the paste guard 0.3 s after a paste, so the next paste is accepted.
    /// </summary>
    IEnumerator resetChanging() {
        yield return new WaitForSeconds(0.3f);
        _ischanging = false;
    }


    


    #region 2ndTool
    /// <summary>
    /// Hides the main plate, loads the tool's second-tool prefab and wires its confirm event to
    /// OnSelectPaster. Each slot gets the i-th sprite whose name starts with the tool's second-tool
    /// name, shares the tool's colliders, and gets a 1-based toolIndex. Slots with an odd i (the
    /// 2nd, 4th, 6th and so on) go through lockTool, which may mark them locked.
    /// </summary>
    public void onToolsHover(MakePaintOnTool toolbase)
	{
		toolsPlate.hideTools(0.0f);
        _hovertool = toolbase;
        Transform secondtools = secondTools.loadSecondTools(GameData.Instance.projectPrivateSymbol + toolbase._2ndProfabname );

        ToolsImageLoader li = secondtools.GetComponent<ToolsImageLoader>();
        li.OnSelectItem += OnSelectPaster;
        

        string _2ndtoolname = toolbase._2ndtoolname;
        List<Sprite> tias = get2ndToolsSprite(_2ndtoolname);
        // show all collider
        CollisionClickTool[] _2ndtools = secondtools.GetComponentsInChildren<CollisionClickTool>();
        
        for (int i = 0; i < _2ndtools.Length; i++)
        {
            CollisionClickTool ass = _2ndtools[i];
            ass.tool_default_Image.sprite = tias[i];
            ass.gameObject.name = _2ndtoolname + i;
            ass.collidersContainer = toolbase.colliders;


            ass.updateContainer();
            ass.toolIndex = i + 1;
            ass.OnPastered += onToolsPastered;
            // e.g. for i = 1 the lock id is "level2_2nd_" followed by that slot's toolName.
            if(i % 2 == 1) {
                string clothId2 = _UICanver.get2ndToolLockId(ass);
                _UICanver.lockTool(ass, clothId2, StoreManager.MiniStoreType.DECORATION);
            }
        }


        secondTools.popTools();

        // Opening an eye shadow panel stores 1 as the shade before any pick; a later paste
        // overwrites it with the chosen index.
        if(_2ndtoolname.StartsWith("eyeshadow")) {
            DressData.Instance.setData("EyeShadow", 1);
        }

	}


    /// <summary>
    /// Only the first paste in any 0.3 s window takes effect. It moves the border onto the pasted
    /// slot, shows the loader's select button, and applies the slot's toolIndex as eye shadow or
    /// lipstick depending on the tool name's prefix. Any other prefix only moves the border.
    /// </summary>
    public void onToolsPastered(CollisionClickTool tool, Collider2D col)
    {
        
        if(!_ischanging) {
            _ischanging = true;
			if (selectBorder)
			{
				selectBorder.transform.SetParent(tool.transform);
                // Scale and position are reset after re-parenting, so the border sits at the new
                // slot's origin at its own scale.
                selectBorder.transform.localScale = new Vector3(1.0f, 1.0f, 1.0f);
                selectBorder.transform.localPosition = new Vector3(0.0f, 0.0f, 0.0f);

			}
            else {

                
                Sprite borderSprite = Resources.Load<Sprite>(GameData.Instance.projectPrivateSymbol + "/border_");
                selectBorder = new GameObject("border_");
                Image borderImage = selectBorder.AddComponent<Image>();
                borderImage.sprite = borderSprite;
                selectBorder.transform.SetParent(tool.transform);
                selectBorder.transform.localScale = new Vector3(1.0f, 1.0f, 1.0f);
                selectBorder.transform.localPosition = new Vector3(0.0f, 0.0f, 0.0f);
            }

            ToolsImageLoader itemLoader = secondTools.GetComponentInChildren<ToolsImageLoader>();
            if (itemLoader != null) {
                itemLoader.showSelectBtn();
            }

            string curTypName = tool.toolName;
            if (curTypName.StartsWith("eyeshadow"))
            {
                updataEyeShadow(tool.toolIndex);
            }else if (curTypName.StartsWith("lipstick"))
            {
                updataLips(tool.toolIndex);
            }

            StartCoroutine(resetChanging());
        }
        
    }



	/// <summary>
	/// Runs when the second-tool panel is confirmed. It swaps the panels back, resets the hovered
	/// tool's checkers, returns the model to standby for tool3, and finishes that tool 1.1 s later.
	/// The tool name is passed into the coroutine before _hovertool is cleared, so the delayed step
	/// still knows which tool to finish.
	/// </summary>
	private void OnSelectPaster()
	{
        secondTools.hideTools(0.0f);
		
		toolsPlate.popTools();
        _hovertool._checkers.Reset();
        if(_hovertool.toolName == "tool3") {
            _isMainModel.animator.Play("M1_1standby");
        }

        StartCoroutine(delayFinish(_hovertool.toolName, 1.1f));
        
        _hovertool = null;
	}


    /// <summary>
    /// After finishing the tool, re-checks tools 1 to 5 so the next button can appear.
    /// </summary>
    IEnumerator delayFinish(string toolName, float delay) {
        yield return new WaitForSeconds(delay);
        BaseTool _tool = _UICanver.getTool(toolName);
        if (_tool != null)
        {
            _tool.finishTool();
        }
        checkToolFinishHalf();
    }

    #endregion
	#region tool3
	public void onTool3finishOnce() {
		showToolParticles(this.transform.position);
	}


    public void onTool3hoveFinish()
    {
        StartCoroutine(delayshowhairminigame());

    }

    /// <summary>
    /// Opens the hair mini game 0.7 s after the hover finishes; its result comes back through
    /// OnTool3Finish.
    /// </summary>
    IEnumerator delayshowhairminigame() {
        yield return new WaitForSeconds(0.7f);
        GameObject minig = HairMiniGame.ShowMiniGame();

        minig.GetComponent<HairMiniGame>()._CallBack = OnTool3Finish;
    }

	/// <summary>
	/// A false result changes nothing. A true result plays a voice line, finishes tool3 after 0.5
	/// s, and replaces both the back hair sprite and the armature's hair mesh texture from
	/// streaming assets.
	/// </summary>
	public void OnTool3Finish(bool _isrealfinish)
	{
		if (_isrealfinish)
		{
			AudioManager.Instance.PlaySoundEffect(GameData.Instance.projectPrivateSymbol + "/Level_2/Adorable", 1f, 0, true);

            StartCoroutine(enableTool3());
            // Disables the back hair mesh renderer; the new sprite is set on its child
            // SpriteRenderer instead.
            _backHair.enabled = false;
            ResourcesLoader.Instance.loadStreamingAssets<Sprite>(GameData.Instance.projectPrivateSymbol + "/L2DatePre/hair/final_2.png", (UnityEngine.Object obj) =>
			 {
				 if(obj != null) {
                     _backHair.GetComponentInChildren<SpriteRenderer>().sprite = obj as Sprite;
                 }
				 
			 });

            ResourcesLoader.Instance.loadStreamingAssets<Texture2D>(GameData.Instance.projectPrivateSymbol + "/L2DatePre/hair/final_1.png", (UnityEngine.Object obj) =>
			{
				if(obj != null) {
                     _isMainModel.ChangeSpriteMesh("头发_0",obj as Texture2D , _defaultmat, true);
				}
			});
		}
	}

    IEnumerator enableTool3() {
        yield return new WaitForSeconds(0.5f);
        BaseTool tool3 = _UICanver.getTool("tool3");
        tool3.finishTool();
        tool3.transform.GetComponent<UGUIDrag>().enabled = false;
        checktool1_3finish();
    }


    #endregion

    #region tool4

    public void ontool4Began() {
        _isMainModel.animator.Play("M1_1standbyEyeClose");
	}

	public void ontool4End()
	{
        _isMainModel.animator.Play("M1_1standby");
    }

    /// <summary>
    /// indext is the slot's 1-based toolIndex. It is stored in DressData and chooses both painter
    /// textures, e.g. slot 2 loads "eyeShadowO/2.png" and "eyeShadowC/2.png". Each painter updates
    /// only if its own load returns a texture.
    /// </summary>
    void updataEyeShadow(int indext) {

        DressData.Instance.setData("EyeShadow", indext);

        ResourcesLoader.Instance.loadStreamingAssets<Texture2D>(GameData.Instance.projectPrivateSymbol + "/L2DatePre/eyeShadowO/"+ indext+".png", (UnityEngine.Object obj) =>
        {
            if(obj != null) {
                _eyeShadowO.sourceTexture = obj as Texture2D;
                _eyeShadowO.ShowScribbleComplete();
            }
               
        });
        ResourcesLoader.Instance.loadStreamingAssets<Texture2D>(GameData.Instance.projectPrivateSymbol + "/L2DatePre/eyeShadowC/" + indext + ".png", (UnityEngine.Object obj) =>
        {
            if(obj != null) {
                _eyeShadowC.sourceTexture = obj as Texture2D;
                _eyeShadowC.ShowScribbleComplete();
            }
            
        });

        if(!_isplayedtool4) {
            _isplayedtool4 = true;
            AudioManager.Instance.PlaySoundEffect(GameData.Instance.projectPrivateSymbol + "/Level_2/Charming", 1f, 0, true);
        }
    }



    #endregion
    #region tool5
    /// <summary>
    /// Loads the lip texture by the slot's 1-based index, e.g. slot 4 loads "lipstick/4.png"; a
    /// null result leaves the lips unchanged.
    /// </summary>
    void updataLips(int indext)
    {
        
        ResourcesLoader.Instance.loadStreamingAssets<Texture2D>(GameData.Instance.projectPrivateSymbol + "/L2DatePre/lipstick/" + indext + ".png", (UnityEngine.Object obj) =>
        {
            if(obj != null) {
                _lips.sourceTexture = obj as Texture2D;
                _lips.ShowScribbleComplete();
            }
            
        });

        if (!_isplayedtool5)
        {
            _isplayedtool5 = true;
            

            // Random.Range with int arguments excludes the upper bound, so the index is 0 or 1 and
            // either entry of commonVoT5 can play.
            AudioManager.Instance.PlaySoundEffect(GameData.Instance.projectPrivateSymbol + commonVoT5[UnityEngine.Random.Range(0, 2)], 1f, 0, true);
        }
    }
    #endregion

    #region halftool
    /// <summary>
    /// Checks tool1 through tool5 (i runs 1 to 5). When all are finished, the next button scales up
    /// from zero and gets its tap listener.
    /// </summary>
    void checkToolFinishHalf()
    {
        bool allfinished = true;
        for (int i = 1; i < 6; ++i)
        {
            BaseTool _tool = _UICanver.getTool("tool" + i);
            if (_tool.toolFinished == false)
            {
                allfinished = false;
            }
        }
        if (allfinished)
        {
            _BtnNext.transform.DOScale(Vector3.one, 0.4f).SetEase(Ease.OutBack);
            setBtnNext();
        }
    }


    /// <summary>
    /// Slides the model 10 units right over 0.6 s after a 0.2 s delay; wholeIn runs when the slide
    /// completes.
    /// </summary>
    void halfOutWholeIn()
    {
        _isMainModel.transform.DOLocalMoveX(_isMainModel.transform.localPosition.x + 10.0f, 0.6f).SetDelay(0.2f).OnComplete(() =>
        {
            wholeIn();
        });
    }

    /// <summary>
    /// Shrinks the model to 0.6, lifts it 11 units, then slides it 9.2 units left, so a model
    /// starting at x = 0 ends at x = 0.8. After that, tool6 becomes usable.
    /// </summary>
    void wholeIn() {
        _isMainModel.transform.localScale = new Vector3(0.6f,0.6f,0.6f);
        _isMainModel.transform.localPosition += new Vector3(0, 11, 0);

        _isMainModel.transform.DOLocalMoveX(_isMainModel.transform.localPosition.x - 9.2f, 0.7f);

        //show tool6 , active tool6
        setToolEnable("tool6", true);
    }
    #endregion


    #region tool6

    /// <summary>
    /// Dresses the model in its main clothes at once, then swaps tool6 out for tool6_1 0.5 s later.
    /// </summary>
    public void onTool6Hover()
    {
        AudioManager.Instance.PlaySoundEffect(GameData.Instance.projectPrivateSymbol + "/Level_2/Perfect", 1f, 0, true);
        setSleepOrMainCloth(false);
        StartCoroutine(enableTool6());

        
    }

    IEnumerator enableTool6()
    {
        yield return new WaitForSeconds(0.5f);
        BaseTool tool6 = _UICanver.getTool("tool6");
        tool6.transform.GetComponent<UGUIDrag>().enabled = false;

        // use to hide tool6, then show tool6_1
        tool6.transform.DOScale(Vector3.zero, 0.4f).SetEase(Ease.InBack);
        showEyeLensTool();

    }

    /// <summary>
    /// The 0.3 s delay starts tool6_1's growth 0.3 s into tool6's 0.4 s shrink.
    /// </summary>
    void showEyeLensTool()
    {
        BaseTool tool6_1 = _UICanver.getTool("tool6_1");
        tool6_1.transform.DOScale(Vector3.one, 0.4f).SetEase(Ease.OutBack).SetDelay(0.3f);

    }

    public void ontool6_1hover()
    {
        if(!_isplay6_1teste) {
            _isplay6_1teste = true;
            AudioManager.Instance.PlaySoundEffect(GameData.Instance.projectPrivateSymbol + "/Level_2/got great taste", 1f, 0, true);
        }
    }

    public void onTool6_1finish()
    {
        StartCoroutine(enableTool6_1());
    }

    /// <summary>
    /// Swaps tool6_1 back out for tool6, then ends the level. It hides both plates, the UI buttons
    /// and the lips object, plays the closing voice line, and calls LevelAllFinish 6 s later.
    /// </summary>
    IEnumerator enableTool6_1()
    {
        
        yield return new WaitForSeconds(0.5f);
        BaseTool tool6_1 = _UICanver.getTool("tool6_1");
        tool6_1.transform.GetComponent<UGUIDrag>().enabled = false;
        tool6_1.transform.DOScale(Vector3.zero, 0.4f).SetEase(Ease.InBack);

        
        BaseTool tool6 = _UICanver.getTool("tool6");
        tool6.transform.DOScale(Vector3.one, 0.4f).SetEase(Ease.OutBack).SetDelay(0.3f);



        // now finish level2 , need to show some vo then go  to map
        yield return new WaitForEndOfFrame();
        toolsPlate.hideTools(0.3f);
        secondTools.hideTools(0.0f);
        UIButtonShow.HideUIButton();
        _lips.gameObject.SetActive(false); 
        AudioManager.Instance.PlaySoundEffect(GameData.Instance.projectPrivateSymbol + "/Level_2/I hope this new semester can make me forget the horrible past", 1f, 0, true);
        _isMainModel.animator.Play("M1_酒吧6");
        yield return new WaitForSeconds(6.0f);
        LevelAllFinish();

    }
    void LevelAllFinish()
    {
        StartCoroutine(levelFinish());
    }

    /// <summary>
    /// Waits 2.3 s more (about 8.3 s after tool6_1 finished), then spawns the level particles,
    /// unloads the "L2MakeUp" atlas, advances the character position, and starts the scene change
    /// to Map.
    /// </summary>
    IEnumerator levelFinish()
	{
		yield return new  WaitForSeconds(2.3f);

        showParticlesLevel(transform.position);

        // unload atlas ...
        AtlasResourceManager.Instance.unloadAtlasResources("L2MakeUp");

        // set the character to next position
        GameData.Instance.setCharacterPosition(GameData.Instance.CurrentLevelId);
        
		MySceneManager.Instance.replaceSceneNoAds("Map", true, 1.9f, true);

        
        AudioManager.Instance.PlaySoundEffect(GameData.Instance.projectPrivateSymbol + "/UI/levelFinish", 1f, 0, true);
    }


	protected void showParticlesLevel(Vector3 pos)
	{
		GameObject paritcles = GameObject.Instantiate<GameObject>(Resources.Load<GameObject>(GameData.Instance.projectPrivateSymbol + "/particles_finishlevel"));
		paritcles.transform.SetParent(GameObject.Find("/Canvas").transform, false);
	}
    #endregion

    #endregion

    /// <summary>
    /// Returns the atlas objects whose names start with tType, cast to Sprite and kept in atlas
    /// order; onToolsHover assigns them to slots by that order. The list is empty when nothing
    /// matches.
    /// </summary>
    public List<Sprite> get2ndToolsSprite(string tType)
    {
        UnityEngine.Object[] objs = AtlasResourceManager.Instance.getAtlasResource("L2MakeUp");
        List<Sprite> sprites = new List<Sprite>();
        for (int i = 0; i < objs.Length; i++)
        {
            if (objs[i].name.StartsWith(tType))
            {
                sprites.Add(objs[i] as Sprite);
            }
        }

        return sprites;
    }

}
