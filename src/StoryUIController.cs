/*
 * Drives the story scene. After 2 s the first dialog plays, and its end triggers a crash sequence
 * with blur effects. A second dialog follows, and its end loads the Map scene. Control passes
 * through callbacks: dialogFinish starts playHit, and the blur's finish callback chains
 * blurredcloseCallback and then openAndHideblurredCall. Finally, dialogFinish1 calls gotoMap.
 */
using System.Collections;
using System.Collections.Generic;
using DG.Tweening;
using UnityEngine;

public class StoryUIController : MonoBehaviour
{
    public AudioClip bgMusic;
    public Spine.Unity.SkeletonAnimation _modelCar;
    public Animator _bgRun;
    /// <summary>
    /// Guards gotoMap so the Map scene is requested only once.
    /// </summary>
    private bool m_changeScene = false;
    private BlurredContral _blurredMask;
    public Transform _second_2;
    
    void Start()
    {
        AudioManager.Instance.PlayBgMusic(bgMusic, true);
        StartCoroutine(playDialog());
        GameData.Instance.ShowAdsInMH = false;
        // The blur mask must exist as a child. It stays hidden until the crash.
        _blurredMask =transform.GetComponentInChildren<BlurredContral>();
        _blurredMask.gameObject.SetActive(false);
    }

    private void OnPlayEnd()
    {
        gotoMap();
    }

    private void gotoMap()
    {
        if (m_changeScene)
            return;
        m_changeScene = true;
        MySceneManager.Instance.replaceSceneNoAds("Map", true);
    }

    IEnumerator playDialog()
    {
        yield return new WaitForSeconds(2f);
        Debug.Log("stuck");
        yield return new WaitForEndOfFrame();
        DialogPopManager.Show(GameData.Instance.projectPrivateSymbol+"/DialogConfigLevel_story1", dialogFinish, dialogPlayCallB, dialogStopCallB);
    }
    void dialogPlayCallB(int step)
    {
        switch (step)
        {
            case 1:
                break;
            case 2:
                break;
        }
    }
    void dialogStopCallB(int step)
    {
    }

    void dialogFinish()
    {
        
        StartCoroutine(playHit());
    }

    IEnumerator playHit()
    {
        yield return new WaitForEndOfFrame();
         AudioManager.Instance.PlaySoundEffect(GameData.Instance.projectPrivateSymbol+"/Story/CarCrash",1.0f, 0, true);
        _blurredMask.gameObject.SetActive(true);
        yield return new WaitForSeconds(2.3f);
        AudioManager.Instance.StopBgMusic();
        // The car slides to its local origin over 0.8 s and its Spine tracks are cleared. The
        // background animator is then frozen by setting its speed to zero.
        _modelCar.transform.DOLocalMove(Vector3.zero,0.8f,false);
        _modelCar.state.ClearTracks();
        yield return new WaitForEndOfFrame();
        _bgRun.speed = 0;
        _blurredMask.showBlurredAndClose(3f);
        // _finishCallBack is replaced at each blur stage, so each stage hands off to the next
        // handler.
        _blurredMask._finishCallBack=blurredcloseCallback;
    }

    void blurredcloseCallback()
    {
        _second_2.DOLocalMoveX(0,0.1f,false).OnComplete(()=> { _blurredMask.openAndHideBlurred(1.6f);
            _blurredMask._finishCallBack=openAndHideblurredCall;
        });
        // Destroys the whole parent object of the running background, not just the animator.
        Destroy(_bgRun.transform.parent.gameObject);
    }

    void openAndHideblurredCall()
    {
        DialogPopManager.Show(GameData.Instance.projectPrivateSymbol+"/DialogConfigLevel_story2", dialogFinish1, dialogPlayCallB1, dialogStopCallB1);
        AudioManager.Instance.PlayBgMusic(GameData.Instance.projectPrivateSymbol + "/Story/bg_2", true,true);
    }
    void dialogPlayCallB1(int step)
    {
        switch (step)
        {
            case 1:
                // The blur mask is hidden once the second dialog's first page finishes scaling in.
                _blurredMask.gameObject.SetActive(false);
                break;
            case 2:
                break;
        }
    }
    void dialogStopCallB1(int step)
    {
    }

    void dialogFinish1()
    {
        gotoMap();
    }
}
