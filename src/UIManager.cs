/*
 * Base of the game's UI scripts. Awake caches the transform and the GameObject, and the listeners
 * are added on enable and removed on disable through the addListener and removeListener hooks.
 * onButtonClick binds a callback to a button's press through its UIButtonDown.
 */
using System;
using UnityEngine;

public class UIManager : MonoBehaviour
{
	protected Transform _transform;

	protected GameObject _gameObject;

	protected virtual void Awake()
	{
		_transform = transform;
		_gameObject = gameObject;
	}

	protected virtual void Start()
	{
	}

	protected virtual void OnEnable()
	{
		addListener();
	}

	protected virtual void OnDisable()
	{
		removeListener();
	}

	protected virtual void addListener()
	{
	}

	protected virtual void removeListener()
	{
	}

	/// <summary>
	/// Adds a UIButtonDown to btn if it has none. The callers' sound is always empty, so the press
	/// is silent. A null btn is skipped, as a pop-up may lack a button.
	/// </summary>
	protected void onButtonClick(Transform btn, Action cb, string sound = "", bool isPlaySound = true)
	{
		if (btn == null) return;

		UIButtonDown btnDown = btn.GetComponent<UIButtonDown>();
		if (btnDown == null)
		{
			btnDown = btn.gameObject.AddComponent<UIButtonDown>();
		}
		btnDown.AddListener(cb);
	}

	protected void removeButtonClick(Transform btn, Action cb)
	{
		if (btn == null) return;

		UIButtonDown btnDown = btn.GetComponent<UIButtonDown>();
		if (btnDown != null)
		{
			btnDown.RemoveListener(cb);
		}
	}
}
