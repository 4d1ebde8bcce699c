/*
 * Screen tracking: EnterModule records the screen the player has entered and logs it. The
 * analytics service it reported to is not part of the game.
 */
using UnityEngine;

public class ModuleManager
{
	private static ModuleManager m_instance;

	public static ModuleManager Instance
	{
		get
		{
			if (m_instance == null)
			{
				m_instance = new ModuleManager();
			}
			return m_instance;
		}
	}

	private string m_currentModule;

	/// <summary>
	/// The screen name of the last EnterModule call, or null before the first.
	/// </summary>
	public string currentModule
	{
		get { return m_currentModule; }
	}

	public void EnterModule(string screenName, bool isShowCBCP)
	{
		m_currentModule = screenName;
		Debug.Log("EnterModule-------->" + screenName);
	}
}
