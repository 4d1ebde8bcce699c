/*
 * Plays the opening talk. At Start the two bubbles are pushed 10 units apart, and playTalk runs
 * the first dialog and slides talk_1 in. The end of step 1 slides talk_2 in. When the dialog ends,
 * both slide back out, the background fades, the finish callback runs and the object destroys
 * itself.
 */
using UnityEngine;

using DG.Tweening;
using System;




public class L1CrezyTalk : MonoBehaviour {

	Transform _talk1;
	Transform _talk2;
	Vector3 talkOffset= new Vector3(10.0f,0,0);
	public Action _talkFinishCall;
	void Start () {
		transform.localPosition = new Vector3(0,0,-10);

		_talk1 =transform.Find("talk_1");
		_talk2 =transform.Find("talk_2");

		_talk1.localPosition-=talkOffset;
		_talk2.localPosition+=talkOffset;
	}
    public void playTalk()
    {
        DialogPopManager.Show(GameData.Instance.projectPrivateSymbol + "/DialogConfigLevel_1_1",dialogFinish,dialogPlayCallB,dialogStopCallB);
        _talk1.DOLocalMoveX(0,1f);
    }
    void dialogPlayCallB(int step)
    {
        switch (step)
        {
            case 1:
            break;
        }
    }
    void dialogStopCallB(int step)
    {
        switch (step)
        {
            case 1:
               _talk2.DOLocalMoveX(0,1f);
            break;
        }
    }
    void dialogFinish()
    {
        _talk1.DOLocalMoveX(0-talkOffset.x,0.6f);
        _talk2.DOLocalMoveX(0+talkOffset.x,0.6f).OnComplete(
            ()=>
            {
                transform.Find("talkBG").GetComponent<SpriteRenderer>().DOFade(0,0.6f).OnComplete(
                    ()=>
                    {
                        if(_talkFinishCall !=null)
                        {
                            _talkFinishCall();
                        }
                        // Destroyed only after the callback, so the hand-off to L1CleanContent
                        // happens first.
                        Destroy(gameObject);
                    });
            }
        );
    }
}
