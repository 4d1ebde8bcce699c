/*
 * A button that fires when it is pressed down rather than on release. Listeners take nothing or the
 * button's own GameObject.
 */
using System;
using UnityEngine;
using UnityEngine.EventSystems;

public class UIButtonDown : MonoBehaviour, IPointerDownHandler
{
	/// <summary>
	/// Resources path of the sound played on each press; empty means silent.
	/// </summary>
	public string soundPath = string.Empty;

	private Action m_onDown;

	private Action<GameObject> m_onDownObj;

	public void AddListener(Action cb)
	{
		m_onDown += cb;
	}

	public void RemoveListener(Action cb)
	{
		m_onDown -= cb;
	}

	public void AddListener(Action<GameObject> cb)
	{
		m_onDownObj += cb;
	}

	public void RemoveListener(Action<GameObject> cb)
	{
		m_onDownObj -= cb;
	}

	public void OnPointerDown(PointerEventData eventData)
	{
		if (!string.IsNullOrEmpty(soundPath))
		{
			AudioManager.Instance.PlaySoundEffect(soundPath);
		}
		if (m_onDown != null)
		{
			m_onDown();
		}
		if (m_onDownObj != null)
		{
			m_onDownObj(gameObject);
		}
	}
}
