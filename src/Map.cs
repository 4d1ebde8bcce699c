/*
 * Runs the level-select map. Level markers are locked or unlocked from the highest completed
 * level. A strip scrolls 8 units per level, and the play button moves to the star of the level
 * shown. A static position survives scene reloads, so a return restores the last level. If the
 * next level has just opened, the map also animates to it with an unlock effect. The touch mask
 * blocks input while a scroll runs, and disabling the component lets a level launch only once.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using DG.Tweening;

public class Map : MonoBehaviour
{
	public AudioClip BGMusic;

    public MapLevel[] _levelInfos;
    public HeadContral _head;
    public UIButtonDown _BtnPlay;
    public UIButtonDown _BtnLeft;
    public UIButtonDown _BtnRight;
	public ParticleSystem _particunlock;

    private GameObject _mapTouchMask;
	public Transform _mapAllScroll;
    /// <summary>
    /// One-based index of the level shown; level i sits at strip X = (i-1) * -8, so level 3 is at
    /// -16.
    /// </summary>
    private int _nowShowingIndex = 1;

    /// <summary>
    /// Static, so it survives reloading the map; 255 means no level has been chosen yet in this
    /// run.
    /// </summary>
    static int _nowposition=255;


	private Vector3 startPosDel = new Vector3(0,0.35f,0);

    void Start()
    {
		if (_mapTouchMask == null) {
			_mapTouchMask = transform.Find("mapTouchMask").gameObject;
		}
        _mapTouchMask.SetActive(false);

		// Bought level or full unlocks set the max to 6, which the check below treats as every
		// level open.
		if(UnlockManager.instance.isFullUnlocked ||UnlockManager.instance.isLevelsUnlocked){
			GameData.Instance.MaxCompleteLevel = 6;
		}
		
		var maxcompletelevel = GameData.Instance.MaxCompleteLevel;
		
		if (maxcompletelevel>= 6) {
			for (int i = 0; i < 5; i++) {
				_levelInfos [i].showLocked (false);
			}
		} else {
			// Only levels above the max, other than level 1, are greyed; for example, with a max
			// of 3, levels 4 and 5 show locked.
			for (int i = 0; i < 5; i++) {
				if (_levelInfos [i].levelId != 1 &&_levelInfos [i].levelId > maxcompletelevel) {
					_levelInfos [i].showLocked (true);
				} else if (_levelInfos [i].levelId == maxcompletelevel) {
					_levelInfos [i].showLocked (false);
				} else {
					_levelInfos [i].showLocked (false);
				}
			}
		}
		
		
		if (_nowposition==255) {
			_mapAllScroll.localPosition = Vector3.zero;
			_nowposition=_nowShowingIndex = 1;
		} else {
			_nowShowingIndex=_nowposition;

            // A quick 0.05 s jump back to the remembered level; the button is placed in the
            // callback because the star's world position changes as the strip moves.
            _mapAllScroll.DOLocalMoveX((_nowposition - 1) * -8, 0.05f).OnComplete(()=> {
                _BtnPlay.transform.position = _levelInfos[_nowposition - 1].starPath + startPosDel;
            });
			//if it's reentry the last levels , and last level is the next to gotoo . mask the last level and play the unlock particle.
			if (_nowposition == maxcompletelevel-1 && maxcompletelevel <= 5 &&_nowposition <5) {
                // Example: returning from level 2 with a max of 3 greys level 3, scrolls there
                // after 1.5 s, then plays the particles and reveals it; _nowShowingIndex is set to
                // 3 at once, so the buttons already act on level 3.
                _levelInfos[maxcompletelevel - 1].showLocked(true);
				_mapAllScroll.DOLocalMoveX ((maxcompletelevel - 1) * -8, 0.6f).SetDelay (1.5f).SetEase (Ease.OutSine).OnComplete (() => {
                    _BtnPlay.transform.position = _levelInfos[maxcompletelevel - 1].starPath + startPosDel;
                    _particunlock.Play();
					_levelInfos [maxcompletelevel - 1].showLocked (false);
					
				});
				_nowShowingIndex=maxcompletelevel;
			}
		}
		
        AudioManager.Instance.PlayBgMusic(BGMusic, true);
        StartCoroutine(showAllUI());
    }

    /// <summary>
    /// Listeners are attached only after the 0.5 s delay, so taps before then do nothing.
    /// </summary>
    IEnumerator showAllUI()
    {
        yield return new WaitForSeconds(0.5f);
        UIButtonShow.ShowUIButton();
        checkRateUs();

        _BtnPlay.AddListener(OnClickButton);
        _BtnLeft.AddListener(OnClickButton);
        _BtnRight.AddListener(OnClickButton);
    }

    private void checkRateUs()
    {
        if (GameData.Instance.checkShowRateUs())
        {
            RateUsManager.Show();
        }
    }

    void Awake()
    {
    }

    void OnDestroy()
    {
        _BtnPlay.RemoveListener(OnClickButton);
        _BtnLeft.RemoveListener(OnClickButton);
        _BtnRight.RemoveListener(OnClickButton);
    }




	protected void showToolParticles(Vector3 pos)
	{
		var go = Instantiate(Resources.Load<GameObject>(GameData.Instance.projectPrivateSymbol + "/1toolstar"));
		go.transform.SetParent(GameObject.Find("/Canvas").transform, false);
		go.transform.position = pos;
		AudioManager.Instance.PlaySoundEffect(GameData.Instance.projectPrivateSymbol + "/UI/shiny", 1);
	}



    public void OnClickButton(GameObject go)
    {
        string goName = go.name;

        if (goName == "btnPlay")
        {
            // Play is ignored on a locked level; otherwise the index goes into the static position
            // before the scene changes, so the map reopens there.
            if (!_levelInfos[_nowShowingIndex-1].Locked)
            {
	            _nowposition=_nowShowingIndex;
                _mapTouchMask.SetActive(true);
                gotoLevel(_nowposition);
				showToolParticles( _levelInfos[_nowShowingIndex-1].starPath+ new Vector3(0,0.5f,0));
            }
            return;
        }
        if (goName == "btnRight")
        {
            if (_nowShowingIndex == _levelInfos.Length)
            {
				return;
            }
            _mapTouchMask.SetActive(true);
            _nowShowingIndex++;
			// The mask lifts only when the scroll ends, so another tap cannot start an overlapping
			// move.
			_mapAllScroll.DOLocalMoveX((_nowShowingIndex-1) * -8, 0.5f).SetEase(Ease.OutSine).OnComplete(()=> {

                _BtnPlay.transform.position = _levelInfos[_nowShowingIndex - 1].starPath + startPosDel;
                _mapTouchMask.SetActive(false);
            });


            return;
        }
        if (goName == "btnLeft")
        {
            if (_nowShowingIndex == 1)
            {
                return;
            }
            _mapTouchMask.SetActive(true);
            _nowShowingIndex--;
			_mapAllScroll.DOLocalMoveX((_nowShowingIndex-1) * -8, 0.5f).SetEase(Ease.OutSine).OnComplete(()=> {

                _BtnPlay.transform.position = _levelInfos[_nowShowingIndex - 1].starPath + startPosDel;
                _mapTouchMask.SetActive(false);
            });
            return;
        }
    }

    private bool m_clickEnable = true;

    void selectLevel(MapLevel levelInfo)
    {
        AudioManager.Instance.PlaySoundEffect(GameData.Instance.projectPrivateSymbol + "/UI/button_common", 1);
        if (m_clickEnable)
        {
            m_clickEnable = false;
            _head.moveToLevel(levelInfo.GetComponent<LineContralPos>().contralId, () => {
                scaleWholeContent(levelInfo);
            });
        }
    }

    void unlockLevel(MapLevel levelInfo)
    {
        levelInfo.showLocked(false);
    }

    void scaleWholeContent(MapLevel levelInfo)
    {
        Transform content = GameObject.Find("Content").transform;
        content.DOScale(new Vector3(1.5f, 1.5f, 1.5f), 0.8f);

        content.DOLocalMove(Vector3.zero - levelInfo.transform.localPosition, 0.8f).OnComplete(() => {
            gotoLevel(levelInfo.levelId);
        });
    }

    void gotoLevel(int levelId)
    {
        // Disabling the component makes later calls do nothing, so one tap launches one scene; it
        // also fires OnDisable, which removes the unlock listeners.
        if (this.enabled)
        {
            this.enabled = false;
			GameData.Instance.CurrentLevelId = levelId;
            // Level ids are one-based: id 1 maps to LevelScenes[0].
            string sceneName = MySceneManager.LevelScenes[levelId-1];
            MySceneManager.Instance.replaceSceneNoAds(sceneName,true,1.5f,false);
			GameData.Instance.setRateUsNum ();

        }
    }
    protected void OnEnable()
	{
        Messenger.AddListener("event_unlock_levels", MapLevelLock);
        Messenger.AddListener("event_unlock_full", MapLevelLock);
	}

	protected void OnDisable()
	{
        Messenger.RemoveListener("event_unlock_levels", MapLevelLock);
        Messenger.RemoveListener("event_unlock_full", MapLevelLock);
	}
	

	/// <summary>
	/// Handles either unlock message, but acts only when levels or everything are unlocked;
	/// otherwise the markers stay as they are.
	/// </summary>
	void MapLevelLock()
	{
        if (UnlockManager.instance.isFullUnlocked || UnlockManager.instance.isLevelsUnlocked)
        {
            GameData.Instance.MaxCompleteLevel = 6;
            for (int i = 0; i < 5; i++)
            {
                _levelInfos[i].showLocked(false);
            }
        }
	}
}
