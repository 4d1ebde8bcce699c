/*
 * Runs the level's opening dialog. The talk_1 bubble starts 10 units right of its place and slides
 * to x 0 as the dialog opens. When the dialog ends, the bubble slides to x -10, the talkBG sprite
 * fades, _talkFinishCall fires and the whole object is destroyed.
 */
using UnityEngine;
using DG.Tweening;

public class L5CrezyTalk : MonoBehaviour {
	Transform _talk1;
	Transform _talk2;
	public System.Action _talkFinishCall;
	Vector3 talkOffset = new Vector3(10,0,0);
	// Use this for initialization
	void Start () {
		this.transform.localPosition = new Vector3 (0,0,-10);
		_talk1 = this.transform.Find("talk_1");
		_talk1.localPosition += talkOffset;
	}
	
	public void playTalk () {
		DialogPopManager dg = DialogPopManager.Show (GameData.Instance.projectPrivateSymbol + "/DialogConfigLevel_5_1", dialogFinish, dialogPlayCallB, dialogStopCallB);
		_talk1.DOLocalMoveX(0,1f);
	}

	void dialogPlayCallB (int step)
	{
		if (step == 2) {
		}
	}
	void dialogStopCallB (int step)
	{
		if (step == 3) {
		}
	}
	void dialogFinish (){
		_talk1.DOLocalMoveX(0-talkOffset.x,0.6f).OnComplete(()=>{
			this.transform.Find("talkBG").GetComponent<SpriteRenderer>().DOFade(0,0.6f).OnComplete(()=>{
				if(_talkFinishCall !=null){
					_talkFinishCall();
				}
				Destroy(this.gameObject);
			});
		});
	}
}
