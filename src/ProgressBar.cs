/*
 * A progress bar that slides into view, fills by widening its SpriteMask, and slides away and
 * empties when hidden. AddBarToScene reuses the bar under the /progressPath object, or creates one
 * there from the ProgressBar resource. Start must run before SetPersent or GetPersent, since it
 * caches the mask and the width per percent.
 */
using UnityEngine;
using System.Collections;
using DG.Tweening;

public class ProgressBar : MonoBehaviour {


	private float _maskWidth;
	private Vector3 _BasePos;
	private Vector3 _HidePos;
	private SpriteMask _mask;
	private Rect _baseMaskSize;
	private float _widthPerPercent;
	private bool _isShowing = false;
	private int sortingOrder;
	private string _sortingLayerName = "Default";

	public static ProgressBar AddBarToScene()
	{
		GameObject path = GameObject.Find("/progressPath");
		if (path == null)
		{
			return null;
		}
		ProgressBar target = path.GetComponentInChildren<ProgressBar>();

		if (target == null)
		{
			UnityEngine.Object progressBar = ResourcesLoader.loadResources(GameData.Instance.projectPrivateSymbol + "/ProgressBar");
			
			GameObject newBar = Instantiate(progressBar) as GameObject;
			Transform progressPath = path.transform;
			if(progressPath != null)
			{
				newBar.transform.parent = progressPath;
				return newBar.GetComponent<ProgressBar>();
			}
		}
		else
		{
			return target;
		}

		return null;
	}

	public void setSortingLayer(string name, int order)
	{
		_sortingLayerName = name;
		sortingOrder = order;
		StartCoroutine(delaySetSortingLayer());
	}

	public void setCallBack()
	{

	}

	void Start () {
		_mask = gameObject.GetComponentInChildren<SpriteMask>();
		_baseMaskSize = _mask.maskSize;
		// Percent values run from 0 to 100. With a base mask width of 4, _widthPerPercent is 0.04,
		// SetPersent(50) sets the width to 2, and GetPersent gives back 50.
		_widthPerPercent = _baseMaskSize.width / 100;

		_BasePos = new Vector3(0,-1,0);
		_HidePos = new Vector3(0,2,0);
		transform.localPosition = _HidePos;
		
		initdata();
	}

	private void initdata()
	{
		_maskWidth = 0;
		_mask.maskSize.width = _maskWidth;
	}

	/// <summary>
	/// Runs at end of frame and adds the order as an offset instead of replacing it, so calling
	/// setSortingLayer twice shifts every child's order twice.
	/// </summary>
	private IEnumerator delaySetSortingLayer()
	{
		yield return new WaitForEndOfFrame();
		SpriteRenderer[] sortingSprite = transform.GetComponentsInChildren<SpriteRenderer>();
		for(int i = 0; i < sortingSprite.Length; i++)
		{
			sortingSprite[i].sortingLayerName = _sortingLayerName;
			sortingSprite[i].sortingOrder += sortingOrder;
		}
	}
	
	public void resetData()
	{
		initdata();
    }

	public void SetPersent(float percent)
	{
		_maskWidth = percent * _widthPerPercent;
		if (_mask != null)
		{
			_mask.maskSize.width = _maskWidth;
		}
	}

	public float GetPersent()
	{
		return _maskWidth/_widthPerPercent;
	}

    public void showProgress()
	{	
		if (!_isShowing)
		{
			_isShowing = true;
			transform.DOLocalMove(_BasePos, 0.5f).SetEase(Ease.OutBack);	
		}
	}

	/// <summary>
	/// Acts only while shown. After the slide out, the bar is emptied so the next showProgress
	/// starts at zero.
	/// </summary>
	public void hideProgress(float delay = 0.0f)
	{
		if (_isShowing)
		{
			_isShowing = false;
			transform.DOLocalMove(_HidePos, 0.5f).SetDelay(delay).OnComplete(()=>resetData());	
		}
	}
}
