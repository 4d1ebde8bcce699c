/*
 * A button that fires when it is pressed down rather than on release. Listeners take nothing or the
 * button's own GameObject.
 */
using System;
using UnityEngine;
using UnityEngine.EventSystems;

public class UIButtonDown : MonoBehaviour, IPointerDownHandler
{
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
