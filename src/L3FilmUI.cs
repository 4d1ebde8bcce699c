/*
 * Collects the BaseTool components under toolsPlate at Start and finds them by toolName for the
 * level script. getTool searches each stored array in order and returns the first match, or null.
 * lockTool marks tools that UnlockManager reports as locked with a LockIcon. Unlocking one plays
 * particles and a sound at its icon.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;
using DG.Tweening;

public class L3FilmUI : UIManager {

	public ToolsPlate toolsPlate;
	public Sprite lockSprite;
	/// <summary>
	/// Each entry is one batch of tools; only initTools adds one.
	/// </summary>
	private List<BaseTool[]> m_toolsList = new List<BaseTool[]>();

	protected override void Start ()
	{
		// Without a toolsPlate no tools are registered, and getTool always returns null.
		if (toolsPlate != null) {
			initTools ();
		}
	}

	private void initTools(){
		BaseTool[] toolObjs = toolsPlate.GetComponentsInChildren<BaseTool> ();
		AddTools (toolObjs);
	}
	
	public string get2ndToolLockId(BaseTool obj)
	{
		// Uses the object name, while getToolLockId uses toolName; an object named tool2 gives
		// "level3_2nd_tool2".
		return "level3_2nd_" + obj.name;
	}

	public string getToolLockId (BaseTool tool)
	{
		return "level3_1st_" + tool.toolName;
	}
	
	private void AddTools(BaseTool[] tools){
		m_toolsList.Add (tools);
	}

	public BaseTool getTool(string toolName){
		foreach(BaseTool[] toolObj in m_toolsList){
			foreach(BaseTool tool in toolObj){
				if(tool.toolName.Equals(toolName)){
					return tool;
				}
			}
		}
		return null;
	}

	public void lockTool (BaseTool tool, string toolLockId, StoreManager.MiniStoreType shopType)
	{
		UnlockManager.UnLockTime unlockTime = UnlockManager.UnLockTime.UnLockInTime;
		if (UnlockManager.instance.Islocked (unlockTime, toolLockId, shopType)) {
			tool.SetLocked ();
			LockIcon lockicon = tool.gameObject.AddComponent<LockIcon> ();
			lockicon.unlockTime = unlockTime;
			lockicon.lockSprite = lockSprite;
			lockicon.id = toolLockId;
			lockicon.isLocked = true;
			lockicon.lockImgPos = new Vector3 (0, -30, 0);
			lockicon.shopType = shopType;
			
			lockicon.UnlockedAction += delegate (LockIcon icon) {
				Unlocked (icon);
				tool.SetUnlocked ();
			};
		}
	}

	private void Unlocked(LockIcon lockIcon)
	{
		GameObject obj = (GameObject)Instantiate(Resources.Load<GameObject>(GameData.Instance.projectPrivateSymbol+"/particles_dress1"));
		obj.transform.SetParent(GameObject.Find("/Content").transform,false);
		// The particles are parented under the root "/Content" object, then moved to the icon's
		// world position.
		obj.transform.position = lockIcon.transform.position;
		
		AudioManager.Instance.PlaySoundEffect (GameData.Instance.projectPrivateSymbol + "/UI/shiny", 1f, 0f, true);
	}
}
