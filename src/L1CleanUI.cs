/*
 * Collects the tools under the tool plate at Start, finds them by tool name for L1CleanContent,
 * and adds a lock icon to any tool that UnlockManager reports locked.
 */
using UnityEngine;
using System.Collections.Generic;
using System;

public class L1CleanUI : UIManager {
	public Sprite lockSprite;
	public ToolsPlate toolsPlate;
	List<BaseTool[]> m_toolsList = new List<BaseTool[]>();

	protected override void Start() {
		if (toolsPlate != null) {
			initTools();
		}
	}

	void initTools() {
		BaseTool[] tools = toolsPlate.GetComponentsInChildren<BaseTool>();
		AddTools(tools);
	}

	public string get2ndToolLockId(BaseTool obj)
    {
         return "level1_2nd_" + obj.name;
    }
	
	public string getToolLockId(BaseTool tool) {
		return "level1_1st_" + tool.toolName;
	}
	
	void AddTools(BaseTool[] tools) {
		m_toolsList.Add(tools);
	}

	/// <summary>
	/// Linear search that returns the first tool with this exact name, or null if none matches or
	/// Start has not run yet.
	/// </summary>
	public BaseTool getTool(string toolName) {
		foreach (BaseTool[] tools in m_toolsList) {
			foreach (BaseTool obj in tools) {
				if (obj.toolName.Equals(toolName)) {
					return obj;
				}
			}
		}
		return null;
	}
	/// <summary>
	/// Nothing happens for an unlocked id; otherwise the tool is locked and the icon carries the id
	/// and store type used later to unlock it.
	/// </summary>
	public void lockTool(BaseTool tool, string toolLockId, StoreManager.MiniStoreType shopType) {
		UnlockManager.UnLockTime unlockTime = UnlockManager.UnLockTime.UnLockInTime;
		if (UnlockManager.instance.Islocked(unlockTime, toolLockId, shopType)) {
			tool.SetLocked();

			LockIcon lockIcon = tool.gameObject.AddComponent<LockIcon>();
			lockIcon.unlockTime = unlockTime;
			lockIcon.lockSprite = lockSprite;
			lockIcon.id = toolLockId;
			lockIcon.isLocked = true;
			lockIcon.lockImgPos = new Vector3(30, -30, 0);
			lockIcon.shopType = shopType;
			
			// On unlock, a particle burst and a sound play at the icon's position before the tool
			// is unlocked.
			lockIcon.UnlockedAction += (LockIcon icon) => {
				Unlocked(icon);
				tool.SetUnlocked();
			};
		}
	}
	private void Unlocked(LockIcon lockIcon) {
		GameObject particle = UnityEngine.Object.Instantiate(Resources.Load<GameObject>(GameData.Instance.projectPrivateSymbol + "/particles_dress1")) as GameObject;
        particle.transform.SetParent(GameObject.Find("/Content").transform, false);
        particle.transform.position = lockIcon.transform.position;
        AudioManager.Instance.PlaySoundEffect(GameData.Instance.projectPrivateSymbol + "/UI/shiny");
	}
}
