/*
 * Turns scene names into screen names and passes each visit to ModuleManager.EnterModule, logging
 * the name first.
 */
using UnityEngine;

public class EventHelper
{
	/// <summary>
	/// isShowCBCP is passed to EnterModule unchanged; sendEventByScene always passes false.
	/// </summary>
	public static void sendScreenEvent(string _eventName, bool isShowCBCP = false)
	{
		Debug.Log("ScreenEvent-------->" + _eventName);
		ModuleManager.Instance.EnterModule(_eventName, isShowCBCP);
	}

	public static void sendEventByScene(string _sceneName)
	{
		if (_sceneName.Equals(MySceneManager.HomeScene))
		{
			EventHelper.sendScreenEvent(EventHelper.ScreenName_Home, false);
		}
		else if (_sceneName.Equals(MySceneManager.StoryScene))
		{
			EventHelper.sendScreenEvent(EventHelper.ScreenName_Story, false);
		}
		else if (_sceneName.Equals(MySceneManager.MapScene))
		{
			EventHelper.sendScreenEvent(EventHelper.ScreenName_Map, false);
		}
		else
		{
			// Level scenes map by position: the scene at MySceneManager.LevelScenes[1] reports
			// LevelScreenNames[1], "comb1.0_core_spa". A name with no match, or an index past the
			// five screen names, sends nothing.
			for (int i = 0; i < MySceneManager.LevelScenes.Length; i++)
			{
				if (_sceneName.Equals(MySceneManager.LevelScenes[i]) && i < EventHelper.LevelScreenNames.Length)
				{
					EventHelper.sendScreenEvent(EventHelper.LevelScreenNames[i], false);
					break;
				}
			}
		}
	}

	public const string ScreenName_Home = "comb1.0_home";

	public const string ScreenName_Story = "comb1.0_story";

	public const string ScreenName_Map = "comb1.0_map";

	public static string[] LevelScreenNames = new string[]
	{
		"comb1.0_core_dressup",
		"comb1.0_core_spa",
		"comb1.0_core_treatment",
		"comb1.0_core_dressup_boy",
		"comb1.0_core_clean_up"
	};
}
