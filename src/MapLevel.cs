/*
 * One level marker on the map. It finds its star skeleton and level sprite at start, then greys or
 * restores both to show the locked state that Map reads through Locked.
 */
using UnityEngine;
using System.Collections;
using Spine.Unity;
using DG.Tweening;
using System.Collections.Generic;

public class MapLevel : MonoBehaviour
{

    private Map _map;

    public int levelId;
    private SpriteRenderer _levelspr;
    private SkeletonAnimation _starSke;
    bool _isPlaying;

    Color lockRgb = new Color(0.6f, 0.6f, 0.6f, 1);
    Color unlockRgb = new Color(1f, 1f, 1f, 1);

	/// <summary>
	/// Starts locked, so a marker counts as locked until showLocked(false) is called.
	/// </summary>
	bool m_locked = true;

    /// <summary>
    /// This is a world position, so it moves with the map scroll; Map places the play button from
    /// it.
    /// </summary>
    public Vector3 starPath{
		get{

			return _starSke.transform.position;
		}
	}

	public bool Locked{
		get{ return m_locked;}
	}






    void Start()
    {
		_map = GameObject.Find("Canvas").GetComponent<Map>();
		_starSke = transform.Find("star").GetComponent<SkeletonAnimation>();
		_levelspr=_starSke.transform.Find("level").GetComponent<SpriteRenderer>();
    }

    public void showLocked(bool islock)
    {
		m_locked = islock;
		if (islock) {
			_starSke.skeleton.FindSlot ("xingxing").R = lockRgb.r;
			_starSke.skeleton.FindSlot ("xingxing").G = lockRgb.g;
			_starSke.skeleton.FindSlot ("xingxing").B = lockRgb.b;

			_levelspr.color = lockRgb;
			
		} else {
			_starSke.skeleton.FindSlot ("xingxing").R = 1;
			_starSke.skeleton.FindSlot ("xingxing").G = 1;
			_starSke.skeleton.FindSlot ("xingxing").B = 1;
			_levelspr.color = unlockRgb;
		}
    }

    public void delayshowLocked(bool islock,float timess)
    {
        StartCoroutine(delayshowLockedt(islock, timess));
    }

    /// <summary>
    /// The lock state and colours change only when the wait ends; Locked keeps its old value
    /// meanwhile.
    /// </summary>
    IEnumerator delayshowLockedt(bool islock, float timess)
    {
		yield return new WaitForSeconds(timess);
		showLocked(islock);
    }


    public void showPosition()
    {
        transform.Find("Mask").gameObject.SetActive(false);
    }

    void OnSpriteClick(){
	}

}
