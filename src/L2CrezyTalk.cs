/*
 * Animates two talk sprites around a dialog. Start pushes them 10 units apart, and playTalk opens
 * the dialog and slides the first sprite to local x 0. When step 1 stops, the second sprite slides
 * in and a voice clip plays. Eight seconds after the dialog finishes, both sprites slide out and
 * the background fades. Then _talkFinishCall runs and the object is destroyed.
 */
using UnityEngine;
using System;
using DG.Tweening;

public class L2CrezyTalk : MonoBehaviour
{
    private Transform _talk1;
    private Transform _talk2;

    Vector3 talkOffset = new Vector3(10, 0, 0);
    public Action _talkFinishCall;

    void Start()
    {
        transform.localPosition = new Vector3(0, 0, -10);
        _talk1 = transform.Find("talk_1");
        _talk2 = transform.Find("talk_2");

        // Opposite offsets make the two sprites enter from left and right when each later tweens
        // to local x 0.
        _talk1.localPosition -= talkOffset;
        _talk2.localPosition += talkOffset;

    }

    public void playTalk()
    {
        DialogPopManager.Show(GameData.Instance.projectPrivateSymbol + "/DialogConfigLevel_2_1", dialogFinish, dialogPlayCallB, dialogStopCallB);

        _talk1.DOLocalMoveX(0, 1);
    }

    void dialogPlayCallB(int step)
    {
        switch (step)
        {
            case 1:
                {
                    break;
                }
        }
    }
    void dialogStopCallB(int step)
    {
        switch (step)
        {
            case 1:
                {
                    _talk2.DOLocalMoveX(0, 1).OnComplete(delegate 
                    {
                        AudioManager.Instance.PlaySoundEffect(GameData.Instance.projectPrivateSymbol + "/DialogVo/DLevel_2/crezy2");
                    });
                    break;
                }
        }
    }

    void dialogFinish()
    {
        // Waits 8 seconds before the exit animation. onTalkFinish is public, so it can also be
        // called directly.
        Invoke("onTalkFinish",8);
    }

    public void onTalkFinish()
    {
        _talk1.DOLocalMoveX(-talkOffset.x, 0.6f);
        _talk2.DOLocalMoveX(talkOffset.x, 0.6f).OnComplete(delegate 
        {
            transform.Find("talkBG").GetComponent<SpriteRenderer>().DOFade(0, 0.6f).OnComplete(delegate 
            {
                if (_talkFinishCall != null)
                {
                    _talkFinishCall();
                }
                // Runs after the callback, once the background has fully faded.
                Destroy(gameObject);
            });
        });
    }
}
