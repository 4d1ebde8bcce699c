/*
 * Drives one level. preHide puts the saved eye lens, necklace, eye shadow and hair art on the
 * model, and beganGame plays the intro talk, whose end pops the tool plate. Hover, paste and
 * finish callbacks swap sprites and mark tools done. Once tool1 to tool3 are finished the model
 * slides out and back in and tool4 and tool5 unlock; once tool1 to tool5 are finished the UI hides
 * and a shaking desk phone appears. Touching the phone plays a message, then a black cover whose
 * callback loads the Map scene.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using DG.Tweening;
using Bones2D;

public class L5MedicContent : MonoBehaviour {
	// <summary>
	// 若干工具的创建，管理都在这里面。
	// </summary>
	public L5MedicUI _UICanver;
	public ToolsPlate toolsPlate;
	public SecondTools secondTools;
	/// <summary>
	/// Created on the first paste, then reparented under whichever second-level tool was pasted
	/// last, so one border is reused.
	/// </summary>
	GameObject selectBorder;
	//面部卸妆
	public Spine.Unity.SkeletonAnimation _elemodel;
	public DressChangeSlotTexContral _EleWholeChange;
    public Spine.Unity.SkeletonAnimation _krimodel;
	FingerTips m_fingerTips;



	public SpriteRenderer _eyelensSpr;
	public SpriteRenderer _shoseSpr;
	public SpriteRenderer _necklaceSpr;
	public SpriteRenderer _eyeshadowOSpr;
	public SpriteRenderer _eyeshadowCSpr;
	public SpriteRenderer _backHair;

    public Material _defaultmat;
	public Armature _isMainModel;
	/// <summary>
	/// Set on a paste and cleared 0.3 s later by resetChanging, so pastes arriving inside that
	/// window are ignored.
	/// </summary>
	bool _ischanging = false;

	bool _play2ndtoolvo = false;
	/// <summary>
	/// The first-level tool whose second-level panel is open; OnSelectPaster reads it and then sets
	/// it back to null.
	/// </summary>
	DragHoverTool _hovertool;
	public Collider2D _water;
	public SpriteRenderer _facepackSpr;//face pack
	public SpriteRenderer[] _sleepCloth;//sleep cloth

	public SpriteRenderer _bowlmain;
	//最后电话提示
	public Transform _modelPhonePath;
	public Transform _deskPhone;
	public Transform _phoneMain;
	/// <summary>
	/// GUID returned by PlayMusic for the looping phone ring, used to stop that track when the
	/// phone is touched.
	/// </summary>
	string _phoneShakeAudio;

	public BlackCover _BlackCover;

	void Start () {
		StartCoroutine (preHide ());

	}
	/// <summary>
	/// Waits for the end of the first frame before loading, then spaces later loads with a
	/// half-second and another end-of-frame wait. When DressData returns 255 for necklace or
	/// EyeShadow those loads are skipped. Each load callback ignores a null result and leaves the
	/// current sprite.
	/// </summary>
	IEnumerator  preHide(){
		yield return new WaitForEndOfFrame ();
		ResourcesLoader.Instance.loadStreamingAssets<Sprite> (GameData.Instance.projectPrivateSymbol+"/L1IsDress/EyeLens/"+DressData.Instance.getdata("eyelens")+".png",(Object obj)=>{
			if(obj !=null)
				_eyelensSpr.sprite = obj as Sprite;
        });
		if (DressData.Instance.getdata("necklace") != 255) {
			ResourcesLoader.Instance.loadStreamingAssets<Sprite> (GameData.Instance.projectPrivateSymbol + "/L1IsDress/Necklace/"+DressData.Instance.getdata("necklace")+".png" ,(Object obj)=>{
				if(obj !=null)
					_necklaceSpr.sprite = obj as Sprite;
                });
		}
        yield return new WaitForSeconds (0.5f);
		if (DressData.Instance.getdata("EyeShadow") != 255) {
			ResourcesLoader.Instance.loadStreamingAssets<Sprite> (GameData.Instance.projectPrivateSymbol + "/L2DatePre/eyeShadowO/" + DressData.Instance.getdata("EyeShadow") + ".png" ,(Object obj)=>{
				if(obj !=null)
					_eyeshadowOSpr.sprite = obj as Sprite;
                });
			ResourcesLoader.Instance.loadStreamingAssets<Sprite> (GameData.Instance.projectPrivateSymbol + "/L2DatePre/eyeShadowC/" + DressData.Instance.getdata("EyeShadow") + ".png" ,(Object obj)=>{
				if(obj !=null)
					_eyeshadowCSpr.sprite = obj as Sprite;
                });
		}
		yield return new WaitForEndOfFrame ();
		ResourcesLoader.Instance.loadStreamingAssets<Sprite> (GameData.Instance.projectPrivateSymbol + "/L2DatePre/hair/final_2.png",(Object obj)=>{
			if(obj !=null)
				_backHair.sprite= obj as Sprite;
            });
		// The front hair goes onto the armature as a texture swapped into the 头发_0 sprite mesh
		// with _defaultmat, while the back hair is a plain sprite.
		ResourcesLoader.Instance.loadStreamingAssets<Texture2D> (GameData.Instance.projectPrivateSymbol + "/L2DatePre/hair/final_1.png",(Object obj)=>{
			if(obj !=null)
				_isMainModel.ChangeSpriteMesh("头发_0",obj as Texture2D,_defaultmat,true);
        });
		
	}
	public void beganGame(){
		StartCoroutine (beganShow ());
	}
	/// <summary>
	/// Finds the first L5CrezyTalk under this object after 0.3 s; setting _talkFinishCall just
	/// after playTalk is enough because dialogFinish only calls it when the dialog ends.
	/// </summary>
	IEnumerator beganShow(){
		yield return new WaitForSeconds (0.3f);
		L5CrezyTalk talk = this.transform.GetComponentInChildren<L5CrezyTalk> ();
		talk.playTalk ();
		talk._talkFinishCall = showPlayUI;

	}
	/// <summary>
	/// tool4 and tool5 start masked and undraggable; wholeModelIn unlocks them after tool1 to tool3
	/// are done.
	/// </summary>
	void showPlayUI(){
		UIButtonShow.ShowUIButton ();
		toolsPlate.popTools ();
		_isMainModel.animator.Play("M1_1standby");

		setToolEnable ("tool4",false);
		setToolEnable ("tool5",false);
	}
	IEnumerator reset2ndToolVo(){
		yield return new WaitForSeconds (3.6f);
		_play2ndtoolvo = false;
	}
	IEnumerator resetChanging(){
		yield return new WaitForSeconds (0.3f);
		_ischanging = false;
	}
	/// <summary>
	/// Replaces the first-level bar with the hovered tool's second-level panel. Each
	/// CollisionClickTool child i gets the i-th atlas sprite whose name starts with get2ndIconName,
	/// the name prefix plus i, the hovered tool's collider container and toolIndex i+1. The list
	/// lookup needs at least as many matching atlas sprites as there are children.
	/// </summary>
	public void onToolsHover(DragHoverTool toolbase){
		toolsPlate.hideTools (0f);
		_hovertool = toolbase;
		Transform secondtool = secondTools.loadSecondTools (GameData.Instance.projectPrivateSymbol + toolbase.get2ndProfab);
		ToolsImageLoader imgloader = secondtool.GetComponent<ToolsImageLoader> ();
		imgloader.OnSelectItem += OnSelectPaster;
		string tname = toolbase.get2ndIconName;
		List<Sprite> _imglist = get2ndToolsSprite(tname);
		CollisionClickTool[] secondtools = secondtool.GetComponentsInChildren<CollisionClickTool> ();
		for (int i=0;i<secondtools.Length;i++) {// first tools source img replace
			CollisionClickTool sttool = secondtools[i];
			sttool.tool_default_Image.sprite = _imglist[i];
			sttool.gameObject.name = tname+i;
			sttool.collidersContainer = toolbase.collidersContainer;
            sttool.updateContainer();
			sttool.toolIndex = i+1;
			sttool.OnPastered+=onToolsPastered;
			// Every second item (i = 1, 3, 5, …) is passed to the UI's lockTool with the
			// DECORATION store type.
			if(i%2==1){
				string _toolname = _UICanver.get2ndToolLockId(sttool);
				_UICanver.lockTool(sttool,_toolname,StoreManager.MiniStoreType.DECORATION);
			}
		}
		secondTools.popTools ();
		// tool2 also applies face pack 1 right away, so the face shows a pack before any choice is
		// made.
		if(toolbase.name == "tool2"){
			AudioManager.Instance.PlaySoundEffect(GameData.Instance.projectPrivateSymbol+"/Level_5/Which one for tonight",1,0,true);
			updataFacepack(1);
		}else if(toolbase.name == "tool4"){
			AudioManager.Instance.PlaySoundEffect(GameData.Instance.projectPrivateSymbol+"/Level_5/Lovely pajamas",1,0,true);
		}
	}
	/// <summary>
	/// Moves the single selection border under the pasted tool at local (0,-15,0) and shows the
	/// panel's select button. It then applies the choice by toolName prefix; toolIndex starts at 1,
	/// matching the numbered image files.
	/// </summary>
	public void onToolsPastered(CollisionClickTool tool,Collider2D col){
		if (!_ischanging) {
			_ischanging = true;
			if (selectBorder) {
				selectBorder.transform.SetParent(tool.transform);
				selectBorder.transform.localScale = new Vector3(1,1,1);
				selectBorder.transform.localPosition = new Vector3(0,-15,0);
			}else{
				//创建一个承载switchSkin挂件的模版
				Sprite borderSprite = Resources.Load<Sprite>(GameData.Instance.projectPrivateSymbol+ "/border_");
                //为了方便管理，创建一个新的空物体，挂载上被创建出来的物体
				selectBorder = new GameObject("border_");
				selectBorder.AddComponent<UnityEngine.UI.Image>().sprite = borderSprite;
				selectBorder.transform.SetParent(tool.transform);
                //对新建物体的位置大小设置为不影响人物
				selectBorder.transform.localScale = new Vector3(1,1,1);
				selectBorder.transform.localPosition = new Vector3(0,-15,0);
			}
            // secondtools image show select button;
            ToolsImageLoader imgloader = secondTools.GetComponentInChildren<ToolsImageLoader> ();
			if (imgloader != null) {
				imgloader.showSelectBtn ();
			}
			string toolname = tool.toolName;
			if(toolname.StartsWith("facepack")){
				updataFacepack(tool.toolIndex);
			}else if(toolname.StartsWith("sleepcloth")){
				updatakSleepCloth(tool.toolIndex);
            }
			
			StartCoroutine (resetChanging());
		}
	}
    // show select button
	void OnSelectPaster(){
		secondTools.hideTools (0f);
        //控制二级工具col的开启状态。
		Collider2D[] colls = _hovertool.collidersContainer.GetComponentsInChildren<Collider2D> ();
		foreach (Collider2D col in colls) {
			col.enabled = true;
		}
		if (_hovertool.toolName == "tool2") {
			//face pack
			startTimer();
		}else{
			//显示基础工具栏
			toolsPlate.popTools();
			StartCoroutine(delayFinish(_hovertool.toolName,1.1f));
		}
		_hovertool = null;
	}

	/// <summary>
	/// When getTool returns null nothing is marked finished, but checkToolFinish still runs.
	/// </summary>
	IEnumerator delayFinish(string toolName,float delay){
		yield return new WaitForSeconds (delay);
		BaseTool tool = _UICanver.getTool (toolName);
		if (tool != null) {
			tool.finishTool();
        }
        yield return new WaitForEndOfFrame();//加了一帧的延时，保证toolFinished没有变为true
		checkToolFinish ();
	}
	// ================工具粒子======================//
	protected void showToolParticles(Vector3 pos){
		GameObject particles = Instantiate(Resources.Load<GameObject>(GameData.Instance.projectPrivateSymbol+"/1toolstar"));
		particles.transform.SetParent(GameObject.Find("/Canvas").transform,false);
		particles.transform.position = pos;
		AudioManager.Instance.PlaySoundEffect(GameData.Instance.projectPrivateSymbol+"/UI/shiny",1,0,true);
	}

	                  //工具禁用＋透明

	void setToolEnable(string toolname,bool tActive = true){
		BaseTool tool =_UICanver.getTool(toolname);
		if (tool != null) {
			if(tActive){
				tool.transform.Find("Mask").gameObject.SetActive(false);
				tool.GetComponent<UGUIDrag>().enabled = true;
				tool.clickToolSoundPath = GameData.Instance.projectPrivateSymbol+ "/Tools/button36";
			}else{
				tool.transform.Find("Mask").gameObject.SetActive(true);
				tool.GetComponent<UGUIDrag>().enabled = false;
				tool.clickToolSoundPath = string.Empty;
			}
		}
	}




//工具1
 public void ontool1_1AllFinish(){
		StartCoroutine (enableTool1_1 ());

	}
	/// <summary>
	/// After tool1_1 finishes it is made undraggable and the _water collider is switched on.
	/// tool1_1 then shrinks to 0 with an InBack ease before tool1 scales in to take its place.
	/// </summary>
	IEnumerator enableTool1_1(){
		yield return new WaitForSeconds (0.5f);
		BaseTool tool1_1 =_UICanver.getTool("tool1_1");
		tool1_1.GetComponent<UGUIDrag> ().enabled = false;
		yield return new WaitForEndOfFrame ();
		_water.enabled = true;
			tool1_1.transform.DOScale (0, 0.4f).SetEase(Ease.InBack).OnComplete (showTool1);
	}
	void showTool1(){
		BaseTool tool1 =_UICanver.getTool("tool1");
		tool1.transform.DOScale (1, 0.4f).SetEase(Ease.OutBack);

		// When EyeShadow is 255, tool1's AlphaChangeTool gets the _water collider as its only
		// collider.
		if (DressData.Instance.getdata("EyeShadow") == 255) {
			AlphaChangeTool tool11 = tool1.GetComponent<AlphaChangeTool> ();
			tool11.colliders = new Collider2D[]{_water};
		}
	}
	/// <summary>
	/// While tool1 is in use the model cross-fades to the EyeClose standby state over 0.1 s, and
	/// ontool1End fades it back to plain standby.
	/// </summary>
	public void ontool1Began(){
		_isMainModel.animator.CrossFade("M1_1standbyEyeClose",0.1f);
	}
	public void ontool1End(){
		_isMainModel.animator.CrossFade("M1_1standby",0.1f);
	}
	public void ontool1AllFinish(){
		_isMainModel.animator.Play("M1_1standby");
		StartCoroutine (enableTool1());


	}
	/// <summary>
	/// Locks tool1 after half a second, then waits one more frame before testing whether tool1 to
	/// tool3 are all finished.
	/// </summary>
	IEnumerator enableTool1(){
		yield return new WaitForSeconds (0.5f);
		BaseTool tool1 =_UICanver.getTool("tool1");
		tool1.GetComponent<UGUIDrag> ().enabled = false;
		yield return new WaitForEndOfFrame ();
		checkTool1_3Finish ();
		
	}
	//工具2
	void updataFacepack(int indext){
		ResourcesLoader.Instance.loadStreamingAssets<Sprite> (GameData.Instance.projectPrivateSymbol + "/L5Clean/facepack/"+indext+".png" ,(Object obj)=>{
			if(obj !=null)
				_facepackSpr.sprite = obj as Sprite;
        });
	}
	/// <summary>
	/// Uses the FacePackHide on the face pack sprite or one of its parents; its 600-frame fade ends
	/// in onFacepackfinish.
	/// </summary>
	void startTimer(){
		FacePackHide facephack = _facepackSpr.GetComponentInParent<FacePackHide> ();
		facephack.startHideFacepack (onFacepackfinish);
	}
	void onFacepackfinish(){
		toolsPlate.popTools ();
		showToolParticles (Vector3.zero);
		StartCoroutine (enableTool2());
	}
	/// <summary>
	/// Marks tool2 finished after one frame, then locks dragging 0.5 s later before checking tool1
	/// to tool3.
	/// </summary>
	IEnumerator enableTool2(){
		yield return new WaitForEndOfFrame ();
		BaseTool tool2 =_UICanver.getTool("tool2");
		tool2.finishTool ();
		yield return new WaitForSeconds (0.5f);
		tool2.GetComponent<UGUIDrag> ().enabled = false;
		checkTool1_3Finish ();
		
	}

	//工具3
	public void onTool3_1Finish(){
		StartCoroutine (enableTool3_1 ());
	}
	/// <summary>
	/// Same hand-off as tool1_1 to tool1: tool3_1 is locked, shrunk with an InBack ease, and tool3
	/// scales in.
	/// </summary>
	IEnumerator enableTool3_1(){
		yield return new WaitForSeconds (0.5f);
		BaseTool tool3_1 =_UICanver.getTool("tool3_1");
		tool3_1.GetComponent<UGUIDrag> ().enabled = false;
		yield return new WaitForEndOfFrame ();
		tool3_1.transform.DOScale (0, 0.4f).SetEase(Ease.InBack).OnComplete (showTool3);
	}
	void showTool3(){
		BaseTool tool3 =_UICanver.getTool("tool3");
		tool3.transform.DOScale (1, 0.4f).SetEase(Ease.OutBack);
	}
	public void onTool3Finish(){
		StartCoroutine (enableTool3());
		
	}
	IEnumerator enableTool3(){
		yield return new WaitForSeconds (0.5f);
		BaseTool tool3 =_UICanver.getTool("tool3");
		tool3.GetComponent<UGUIDrag> ().enabled = false;
		checkTool1_3Finish ();
	}

	/// <summary>
	/// Checks tool1, tool2 and tool3 (i runs 1 to 3) and moves the model only when each reports
	/// toolFinished; getTool must return a tool for every name.
	/// </summary>
	void checkTool1_3Finish(){
		bool _allFinish = true;
		for (int i =1;i<4;i++) {
			BaseTool tool =_UICanver.getTool("tool"+i);
			if(!tool.toolFinished){
				_allFinish = false;
			}
		}

		if (_allFinish) {
			modelOutIn ();
		}
	}

    //全部完成棉棒使用后，模型推出去-》wholeMusic模型推进来
	void modelOutIn(){
		_isMainModel.transform.DOLocalMoveX (_isMainModel.transform.localPosition.x+7,0.3f).SetDelay(0.8f).OnComplete (wholeModelIn);
	}
	/// <summary>
	/// Snaps the model to x 10.45 at scale 0.6 and, after 0.8 s, slides it to x 0.45 over 0.6 s, so
	/// it enters 10 units from the right. tool4 and tool5 unlock at once, not when the slide ends.
	/// </summary>
	void wholeModelIn(){
		_isMainModel.transform.localPosition = new Vector3(10.45f,-4.72f,0);
		_isMainModel.transform.localScale = new Vector3 (0.6f,0.6f,0.6f);
		_isMainModel.transform.DOLocalMoveX (0.45f,0.6f).SetDelay(0.8f).OnComplete (()=>{
			return;
		});
		setToolEnable ("tool4",true);
		setToolEnable ("tool5",true);
	}

	//工具4睡衣
	void updatakSleepCloth(int indext){
		for (int i=0; i<_sleepCloth.Length; i++) {
			_sleepCloth [i].transform.parent.GetComponent<MeshRenderer> ().enabled = false;
			loadImgcloth(indext,i+1);
		}
	}
	void loadImgcloth(int indexcloth,int indexbody){
		ResourcesLoader.Instance.loadStreamingAssets<Sprite> (GameData.Instance.projectPrivateSymbol + "/L5Clean/sleepCloth/"+indexcloth+"-"+indexbody+".png" ,(Object obj)=>{
			if(obj !=null)
				_sleepCloth [indexbody-1].sprite = obj as Sprite;
        });
	}
	//工具5lunch
	public void onTool5Hover(){
		GameObject oilgame = OilMiniGame.ShowMiniGame ();
		oilgame.GetComponent<OilMiniGame> ()._CallBack = onTool5finish;
	}
	public void onTool5finish(bool isDone){
		if (isDone) {
            _bowlmain.DOFade(1, 0.1f);
			StartCoroutine(tool5FinishEnable());
		}
	}
	IEnumerator tool5FinishEnable(){
		yield return new WaitForEndOfFrame ();
		BaseTool tool5 =_UICanver.getTool("tool5");
		tool5.finishTool ();
		yield return new WaitForSeconds (0.8f);
		tool5.GetComponent<UGUIDrag> ().enabled = false;
		checkToolFinish ();
	}

	/// <summary>
	/// Requires tool1 through tool5 (i runs 1 to 5) to be finished. It runs after tool5 and after
	/// each second-level selection other than tool2's.
	/// </summary>
	void checkToolFinish(){
		bool _allFinish = true;
		for (int i =1;i<6;i++) {
			BaseTool tool =_UICanver.getTool("tool"+i);
			if(!tool.toolFinished){
				_allFinish = false;
			}
		}
		if (_allFinish) {
			toolsPlate.hideTools(0.3f);
			secondTools.hideTools(0f);
			UIButtonShow.HideUIButton();
			StartCoroutine(shineCoverThePhone());
		}
	}
	/// <summary>
	/// After 0.8 s shows a finger tip at an offset from the desk phone, created only once, then
	/// enables the phone's touch, plays phoneShake and loops the ring.
	/// </summary>
	IEnumerator shineCoverThePhone(){
		yield return new WaitForSeconds(0.8f);
		if (m_fingerTips == null) {
		m_fingerTips = FingerTips.Create(null);
		m_fingerTips.showScale(_deskPhone.transform.position + new Vector3(0.5f,-0.45f,0),new Vector3(0.8f,0.8f,0.8f),Vector3.one,0.5f,-1);
		}
		_deskPhone.GetComponent<SpriteTouch>().enabled = true;
		_deskPhone.GetComponent<Animator> ().Play ("phoneShake");
		_phoneShakeAudio = AudioManager.Instance.PlayMusic(GameData.Instance.projectPrivateSymbol+ "/UI/phoneshake", 1,true,false,true);
	}
	/// <summary>
	/// Turns touch off before anything else, removes the finger tip, stops the ring, switches to
	/// the lv5_1 background music and moves the phone to _modelPhonePath over 0.8 s. On arrival the
	/// phone is hidden, the model plays M5_惊恐 and the large phone appears 0.6 s later.
	/// </summary>
	public void onDeskPhoneTouch(){
		_deskPhone.GetComponent<SpriteTouch>().enabled = false;
		if (m_fingerTips != null) {
			Destroy(m_fingerTips.gameObject);
			m_fingerTips =null;
		}
		if(_phoneShakeAudio != null){
			AudioManager.Instance.StopMusicByGUID(_phoneShakeAudio);
		}
		AudioManager.Instance.PlayBgMusic(GameData.Instance.projectPrivateSymbol + "/BGM/lv5_1", true, true);
		_deskPhone.GetComponent<Animator>().enabled = false;
		_deskPhone.DOMove (_modelPhonePath.position,0.8f).OnComplete (()=>{
			_deskPhone.gameObject.SetActive(false);
			_isMainModel.animator.Play("M5_惊恐");
			StartCoroutine(showphoneMain());
		});
	}
	/// <summary>
	/// _phoneMain starts at the path point with z set to 0, then moves to its local origin while
	/// scaling to 1 over one second.
	/// </summary>
	IEnumerator showphoneMain(){
		yield return new WaitForSeconds(0.6f);
		_phoneMain.gameObject.SetActive(true);
		_phoneMain.transform.position = new Vector3(_modelPhonePath.position.x,_modelPhonePath.position.y,0);
		_phoneMain.DOLocalMove (Vector3.zero,1);
		_phoneMain.DOScale (Vector3.one,1).OnComplete(playTheVo);
	}
	/// <summary>
	/// The phone stays up for the message clip's length plus 3 s; for example, a 4 s clip hides it
	/// after 7 s.
	/// </summary>
	void playTheVo(){
		AudioClip phoneMag = Resources.Load<AudioClip>(GameData.Instance.projectPrivateSymbol + "/DialogVo/DLevel_5/msg");
		AudioManager.Instance.PlaySoundEffect(phoneMag,1,0.5f);
		StartCoroutine(hideThePhoneMain(phoneMag.length+3f));
	}
	/// <summary>
	/// 1.5 s after the 0.5 s shrink starts, the black cover is activated and given LevelAllFinish
	/// as its callback.
	/// </summary>
	IEnumerator hideThePhoneMain(float lengthtim){
		yield return new WaitForSeconds (lengthtim);
		_phoneMain.DOScale(Vector3.zero,0.5f);
		yield return new WaitForSeconds (1.5f);
		_BlackCover.gameObject.SetActive (true);
		_BlackCover._callback = LevelAllFinish;
	}
	void LevelAllFinish(){
		StartCoroutine(levelFinish());
	}
	/// <summary>
	/// 1.6 s after the cover's callback, unloads the L5Clean atlas, stores the current level as the
	/// character's map position and loads the Map scene.
	/// </summary>
	IEnumerator levelFinish(){
		yield return new WaitForSeconds (1.6f);
		AtlasResourceManager.Instance.unloadAtlasResources ("L5Clean");
		GameData.Instance.setCharacterPosition (GameData.Instance.CurrentLevelId);
		MySceneManager.Instance.replaceSceneNoAds ("Map",true,1.9f,true);
	}
	protected void showParticlesLevel(Vector3 pos){
		GameObject particles = Instantiate(Resources.Load<GameObject>(GameData.Instance.projectPrivateSymbol+"/particles_finishlevel"));
		particles.transform.SetParent(GameObject.Find("/Canvas").transform,false);
	}
	// other partions
	public List<Sprite> get2ndToolsSprite(string tType){
		Object [] spriteSet = AtlasResourceManager.Instance.getAtlasResource ("L5Clean");
		List<Sprite> _templist = new List<Sprite> ();
		for(int i=0;i<spriteSet.Length;i++){
			if(spriteSet[i].name.StartsWith(tType)){
				_templist.Add(spriteSet[i] as Sprite);
			}
		}
		return _templist;
	}


}
