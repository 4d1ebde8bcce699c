/*
 * Slides two talk sprites in while a dialog plays, then slides them out, fades the talkBG sprite,
 * fires _talkFinishCall and destroys the whole object. Start shifts talk_1 10 units left and
 * talk_2 10 units right of where they were placed. playTalk brings talk_1 to local x 0, and dialog
 * step 3 brings talk_2 to x 0. The finish callback sends them to x -10 and x 10.
 */
using UnityEngine;
using DG.Tweening;

public class L4CrezyTalk : MonoBehaviour {
    private Transform _talk1;
    private Transform _talk2;
    public System.Action _talkFinishCall;
    private Vector3 talkOffset = new Vector3(10, 0, 0);
    void Start () {
        this.transform.localPosition = new Vector3(0, 0, -10);
        _talk1 = this.transform.Find("talk_1");
        _talk2 = this.transform.Find("talk_2");
        _talk1.localPosition -= talkOffset;
        _talk2.localPosition += talkOffset;
    }
    public void playTalk() {
        DialogPopManager.Show(GameData.Instance.projectPrivateSymbol + "/DialogConfigLevel_4_1", dialogFinish, dialogPlayCallB, dialogStopCallB);
        _talk1.DOLocalMoveX(0, 1.0f);
    }
    void dialogPlayCallB(int step) {
        if(step == 2) {

        }
    }
    void dialogStopCallB(int step) {
        if(step == 3) {
            _talk2.DOLocalMoveX(0, 1.0f);
        }
    }
    void dialogFinish () {
        _talk1.DOLocalMoveX(0 - talkOffset.x, 0.6f);
        _talk2.DOLocalMoveX(talkOffset.x, 0.6f).OnComplete(()=> {
            this.transform.Find("talkBG").GetComponent<SpriteRenderer>().DOFade(0, 0.6f).OnComplete(()=> {
                if(_talkFinishCall != null) {
                    _talkFinishCall();
                }
                GameObject.Destroy(this.gameObject);
            });
        });
    }
}
