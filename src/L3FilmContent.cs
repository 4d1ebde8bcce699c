/*
 * Runs one level scene from dressing the character to leaving for the map. Start loads the chosen
 * eyelens, shoes, necklace, eye shadow and hair images into the character renderers. beganGame
 * plays a talk, and after it a dialog whose steps drive the character animations. The tools then
 * unlock one after another: tool1 ends through onCatchAll, tools 2 to 5 each open a mini game
 * whose callback finishes that tool and unmasks the next. After tool5 a next button starts a
 * closing dialog, finish particles and a scene change to Map.
 */
using UnityEngine;
using System.Collections;
using DG.Tweening;
using Spine.Unity;
using Bones2D;

public class L3FilmContent : MonoBehaviour {

	public L3FilmUI _UICanver;
	public ToolsPlate toolsPlate;
	public SecondTools secondTools;
	private GameObject selectBorder;
	public Animator _FilmModel;
	public Armature _isMainModel;
	public SkeletonAnimation _ezModel;
	/// <summary>
	/// Found under "Play" in Start; the tool1 handlers zoom it in, and onTool1End and onCatchAll
	/// reset it.
	/// </summary>
	private Transform _PlayPanel;
	private Transform _Play_floor;
	
	public SpriteRenderer _eyelensSpr;		//眼镜
	public SpriteRenderer _shoseSpr;		//鞋子
	public SpriteRenderer _necklaceSpr;		//项链
	public SpriteRenderer _eyeshadowOSpr;	//眼影Overlay
	public SpriteRenderer _eyeshadowCSpr;	//眼影Color
	public SpriteRenderer _backHair;		//发质动画发饰
	public Material _defaultmat;
	/// <summary>
	/// Set on the first onTool1Began so the warning voice line plays once per scene instance.
	/// </summary>
	private bool _isplaycareful;

	public RenderTexturePainter _deskCupRender;
	
	void Start () {
		// delaySetData yields to the end of the frame first, so no load request is issued inside
		// Start itself.
		StartCoroutine(delaySetData());
		_PlayPanel = transform.Find ("Play");
		_Play_floor = transform.Find ("Play/floor");
	}

	IEnumerator delaySetData(){
		yield return new WaitForEndOfFrame();
		// The stored dress value becomes the file name, so eyelens 3 loads ".../EyeLens/3.png"; a
		// null result leaves the renderer's current sprite.
		ResourcesLoader.Instance.loadStreamingAssets<Sprite> (GameData.Instance.projectPrivateSymbol + "/L1IsDress/EyeLens/" + DressData.Instance.getdata ("eyelens") + ".png", (UnityEngine.Object obj) => {
			if (obj != null) {
				_eyelensSpr.sprite = obj as Sprite;
			}
		}); 
		ResourcesLoader.Instance.loadStreamingAssets<Sprite> (GameData.Instance.projectPrivateSymbol + "/L1IsDress/Shoes/" + DressData.Instance.getdata ("shoes") + ".png", (UnityEngine.Object obj) => {
			if (obj != null) {
				_shoseSpr.sprite = obj as Sprite;
			}
		});
		// A stored value of 255 skips this load and keeps the existing sprite; eye shadow below
		// uses the same check.
		if (DressData.Instance.getdata ("necklace")!=255) {
			ResourcesLoader.Instance.loadStreamingAssets<Sprite> (GameData.Instance.projectPrivateSymbol + "/L1IsDress/Necklace/" + DressData.Instance.getdata ("necklace") + ".png", (UnityEngine.Object obj) => {
				if (obj != null) {
					_necklaceSpr.sprite = obj as Sprite;
				}
			});
		}

		yield return new WaitForSeconds (0.5f);
		// Both eye shadow layers use one stored number, so value 2 loads 2.png from eyeShadowO and
		// from eyeShadowC.
		if (DressData.Instance.getdata ("EyeShadow")!=255) {
			ResourcesLoader.Instance.loadStreamingAssets<Sprite> (GameData.Instance.projectPrivateSymbol + "/L2DatePre/eyeShadowO/" + DressData.Instance.getdata ("EyeShadow") + ".png", (UnityEngine.Object obj) => {
				if (obj != null) {
					_eyeshadowOSpr.sprite = obj as Sprite;
				}
			});
			ResourcesLoader.Instance.loadStreamingAssets<Sprite> (GameData.Instance.projectPrivateSymbol + "/L2DatePre/eyeShadowC/" + DressData.Instance.getdata ("EyeShadow") + ".png", (UnityEngine.Object obj) => {
				if (obj != null) {
					_eyeshadowCSpr.sprite = obj as Sprite;
				}
			}); 
		}
		
		yield return new WaitForEndOfFrame();
		ResourcesLoader.Instance.loadStreamingAssets<Sprite>(GameData.Instance.projectPrivateSymbol+"/L2DatePre/hair/final_2.png",(UnityEngine.Object obj)=>{
			if(obj != null){
				_backHair.sprite = obj as Sprite;
			}
		});

		// This image is loaded as a Texture2D, not a Sprite, and swapped into the armature's
		// "头发_0" sprite mesh using _defaultmat.
		ResourcesLoader.Instance.loadStreamingAssets<Texture2D>(GameData.Instance.projectPrivateSymbol+"/L2DatePre/hair/final_1.png",(UnityEngine.Object obj)=>{
			if(obj != null){
				_isMainModel.ChangeSpriteMesh("头发_0",obj as Texture2D, _defaultmat, true);
			}
		});
	}
	/// <summary>
	/// Called by L3PageManager once the scene lock callback runs.
	/// </summary>
	public void beganGame(){
		StartCoroutine(beganShow());
	}
	IEnumerator beganShow(){
		yield return new WaitForSeconds (0.3f);
		L3CrezyTalk talk = transform.GetComponentInChildren<L3CrezyTalk>();
		talk.playTalk();
		// beganPlay, which starts the music and the first dialog, is assigned as _talkFinishCall
		// after playTalk has been called.
		talk._talkFinishCall = beganPlay;
	}
	void beganPlay(){
		AudioManager.Instance.PlayBgMusic (GameData.Instance.projectPrivateSymbol + "/BGM/lv3", true, true);
		_isMainModel.animator.Play ("M1_1standby");
		DialogPopManager.Show(GameData.Instance.projectPrivateSymbol + "/DialogConfigLevel_3_2", dialogFinish, dialogPlayCallB, dialogStopCallB);
	}
	/// <summary>
	/// Step 1 plays M3_1 on the armature and step 2 plays M3 once on track 0 of the Spine model;
	/// any other step changes nothing.
	/// </summary>
	void dialogPlayCallB(int step){
		switch (step) {
		case 1:
			_isMainModel.animator.Play("M3_1");
			break;
		case 2:
			_ezModel.state.SetAnimation(0,"M3",false);
			break;
		}
	}
	void dialogStopCallB(int step){
		
	}
	void dialogFinish(){
		_ezModel.state.SetAnimation(0,"M3standby",true);
		showUI ();
	}

	void showUI(){
		_isMainModel.animator.Play ("M1_1standby");
		UIButtonShow.ShowUIButton();
		toolsPlate.popTools ();

		// Every tool but tool1 starts masked and undraggable; each finished step unmasks exactly
		// the next one.
		setToolEnable ("tool2", false);
		setToolEnable ("tool3", false);
		setToolEnable ("tool4", false);
		setToolEnable ("tool5", false);
	}

	public void onTool1Began(){
		if (!_isplaycareful) {
			_isplaycareful = true;
			AudioManager.Instance.PlaySoundEffect(GameData.Instance.projectPrivateSymbol+"/Level_3/Be careful Isabelle", 1f, 0.5f, true);
		}
		// Scales the panel to 1.5 over 0.35 s and moves it to the negative of the floor's world
		// position.
		_PlayPanel.DOLocalMove(new Vector3(-_Play_floor.position.x,-_Play_floor.position.y,0),0.35f);
		_PlayPanel.DOScale (new Vector3(1.5f,1.5f,1.5f),0.35f);
	}
	public void onTool1End(){
		_PlayPanel.DOLocalMove(Vector3.zero,0.35f);
		_PlayPanel.DOScale (Vector3.one,0.35f);
	}

	public void onCatchOne(){
	}
	public void onCatchAll(){
		AudioManager.Instance.PlaySoundEffect(GameData.Instance.projectPrivateSymbol+"/Level_3/so sharp",1f,0f,true);
		// The zoom is reset only while it is still active, detected by an x scale above 1.
		if (_PlayPanel.localScale.x > 1f) {
			_PlayPanel.DOLocalMove (Vector3.zero, 0.35f);
			_PlayPanel.DOScale (Vector3.one, 0.35f);
		}
		
		StartCoroutine (enableTool1());
	}

	IEnumerator enableTool1(){
		yield return new WaitForSeconds (0.5f);
		BaseTool tool = _UICanver.getTool ("tool1");
		// tool1 only loses its drag here; unlike tools 2 to 5 it gets no finishTool call.
		tool.transform.GetComponent<UGUIDrag> ().enabled = false;

		AudioManager.Instance.PlaySoundEffect(GameData.Instance.projectPrivateSymbol+"/Level_3/Let me help", 1f, 1f, true);
		setToolEnable ("tool2", true);
	}

	public void onTool2Hover(){
		// Each hover calls ShowMiniGame and points the returned component's _CallBack at the
		// matching finish handler.
		GameObject miniGame = CottonMiniGame.ShowMiniGame ();
		miniGame.GetComponent<CottonMiniGame> ()._CallBack = onTool2Finish;
	}
	void onTool2Finish(bool isfinish){
		// On false nothing changes and tool2 stays enabled.
		if (isfinish) {
			StartCoroutine (enableTool2());
		}
	}
	/// <summary>
	/// finishTool runs at the end of the frame, and the drag is switched off half a second later
	/// before tool3 is unmasked; tools 3 and 4 follow the same pattern.
	/// </summary>
	IEnumerator enableTool2(){
		yield return new WaitForEndOfFrame();
		BaseTool tool = _UICanver.getTool ("tool2");
		tool.finishTool();

		yield return new WaitForSeconds (0.5f);
		tool.transform.GetComponent<UGUIDrag> ().enabled = false;
		setToolEnable ("tool3", true);
	}

	public void onTool3Hover(){
		GameObject miniGame = PlasterMiniGame.ShowMiniGame ();
		miniGame.GetComponent<PlasterMiniGame> ()._CallBack = onTool3Finish;
	}
	void onTool3Finish(bool isfinish){
		if (isfinish) {
			StartCoroutine (enableTool3 ());
		}
	}
	IEnumerator enableTool3(){
		yield return new WaitForEndOfFrame();
		BaseTool tool = _UICanver.getTool ("tool3");
		tool.finishTool();

		
		yield return new WaitForSeconds (0.5f);
		tool.transform.GetComponent<UGUIDrag> ().enabled = false;
		setToolEnable ("tool4", true);
	}

	/// <summary>
	/// Does nothing when getTool finds no tool; otherwise the tool needs a "Mask" child and a
	/// UGUIDrag component. Disabling shows the mask, stops dragging and clears the click sound.
	/// </summary>
	private void setToolEnable(string toolname,bool tActive = true){
		BaseTool tool = _UICanver.getTool (toolname);
		if (tool != null) {
			if (tActive) {
				tool.transform.Find("Mask").gameObject.SetActive (false);
				tool.GetComponent<UGUIDrag>().enabled = true;
				tool.clickToolSoundPath = GameData.Instance.projectPrivateSymbol+"/Tools/button36";
			} else {
				tool.transform.Find("Mask").gameObject.SetActive (true);
				tool.GetComponent<UGUIDrag>().enabled = false;
				tool.clickToolSoundPath = string.Empty;
			}
		}
	}

	public void onTool4Hover(){
		GameObject miniGame = CupMiniGame.ShowMiniGame ();
		miniGame.GetComponent<CupMiniGame> ()._CallBack = onTool4Finish;
	}
	void onTool4Finish(bool isfinish){
		if (isfinish) {
			StartCoroutine (enableTool4 ());
		}
	}
	IEnumerator enableTool4(){
		yield return new WaitForEndOfFrame();
		BaseTool tool = _UICanver.getTool ("tool4");
		tool.finishTool();
		// tool4 also fades its L5DragTool collider container sprite and that container's "front"
		// child to full opacity over 0.2 s.
		tool.GetComponent<L5DragTool>().collidersContainer.GetComponent<SpriteRenderer>().DOFade(1f,0.2f);
		tool.GetComponent<L5DragTool>().collidersContainer.Find("front").GetComponent<SpriteRenderer>().DOFade(1f,0.2f);

		yield return new WaitForSeconds (0.5f);
		tool.transform.GetComponent<UGUIDrag> ().enabled = false;
		setToolEnable ("tool5", true);
	}

	public void onTool5Hover(){
		AudioManager.Instance.PlaySoundEffect(GameData.Instance.projectPrivateSymbol+"/Level_3/Now draw something", 1f, 0f, true);

		GameObject miniGame = CupPaintMiniGame.ShowMiniGame ();
		miniGame.GetComponent<CupPaintMiniGame> ()._CallBack = onTool5Finish;
	}
	void onTool5Finish(RenderTexturePainter _render){
		_deskCupRender.ClearCanvas();
		// The mini game's painted render texture is stamped once onto the cleared desk cup canvas,
		// at the cup's own screen position, with the mini game's canvas material.
		_deskCupRender.ClickDraw(Camera.main.WorldToScreenPoint(_deskCupRender.transform.position),Camera.main,_render.renderTexture,1f,_render.canvasMat, null);
		StartCoroutine (enableTool5 ());
	}
	IEnumerator enableTool5(){
		yield return new WaitForEndOfFrame();
		BaseTool tool = _UICanver.getTool ("tool5");
		tool.finishTool();

		setBtnNext();
	}
	/// <summary>
	/// Guards setBtnNext so the listener is added and the scale-in tween runs only once.
	/// </summary>
	private bool addnextbtn;
	public UIButtonDown _BtnNext;
	void setBtnNext(){
		if (!addnextbtn) {
			_BtnNext.transform.DOScale(Vector3.one,0.5f).SetEase(Ease.OutBack);
			_BtnNext.AddListener(OnNextBtnTouch);
			addnextbtn = true;
		}
	}
	void OnNextBtnTouch(GameObject obj){
		// The listener is removed first, so a second tap cannot start the closing dialog twice.
		_BtnNext.RemoveListener (OnNextBtnTouch);
		obj.transform.DOScale(Vector3.zero,0.4f).SetEase(Ease.InBack);
		
		toolsPlate.hideTools (0f);
		secondTools.hideTools (0f);

		UIButtonShow.HideUIButton();

		StartCoroutine (playDialog());
	}
	IEnumerator playDialog(){
		yield return new WaitForSeconds (1.2f);
		DialogPopManager.Show(GameData.Instance.projectPrivateSymbol + "/DialogConfigLevel_3_3", dialogFinish1, dialogPlayCallB1, dialogStopCallB1);
	}
	/// <summary>
	/// Step 2 also puts the Spine model back into its looping M3standby.
	/// </summary>
	void dialogPlayCallB1(int step){
		switch (step) {
		case 1:
			_ezModel.state.SetAnimation(0,"M3",false);
			break;
		case 2:
			_isMainModel.animator.Play("M3_2");
			_ezModel.state.SetAnimation(0,"M3standby",true);
			break;
		}
	}
	void dialogStopCallB1(int step){
	}
	void dialogFinish1(){
		LevelAllFinish ();
	}

	void LevelAllFinish(){
		StartCoroutine(levelFinish());
	}
	/// <summary>
	/// After 2.3 s the particles appear and the current level's character position is saved, before
	/// the Map scene change is requested.
	/// </summary>
	IEnumerator levelFinish(){
		yield return new WaitForSeconds (2.3f);
		showParticlesLevel (transform.position);
		GameData.Instance.setCharacterPosition (GameData.Instance.CurrentLevelId);
		MySceneManager.Instance.replaceSceneNoAds ("Map", true, 1.9f, true);
		AudioManager.Instance.PlaySoundEffect (GameData.Instance.projectPrivateSymbol + "/UI/levelFinish", 1f, 0f, true);
	}
	
	protected void showParticlesLevel(Vector3 pos){
		GameObject obj = Instantiate(Resources.Load<GameObject>(GameData.Instance.projectPrivateSymbol+"/particles_finishlevel"));
		// Parents the prefab under the root object named Canvas, keeping its local position,
		// rotation and scale.
		obj.transform.SetParent (GameObject.Find("/Canvas").transform,false);
	}
}
