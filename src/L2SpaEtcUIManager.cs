/*
 * Collects the BaseTool components under the tool plate at Start into a list, looks tools up by
 * toolName, builds level-2 lock ids, and attaches lock icons to tools that UnlockManager reports
 * as locked.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
public class L2SpaEtcUIManager : UIManager
{

    public ToolsPlate toolsPlate;


    public Sprite lockSprite;

    /// <summary>
    /// Each entry is one tool array added by AddTools; getTool searches the arrays in the order
    /// they were added.
    /// </summary>
    List<BaseTool[]> m_toolsList = new List<BaseTool[]>();

	protected override void Start()
	{
		if (toolsPlate != null)
		{
			initTools();
		}
	}


	void initTools()
    {
		BaseTool[] tools = toolsPlate.GetComponentsInChildren<BaseTool>();
		AddTools(tools);
    }



    public string get2ndToolLockId(BaseTool obj)
    {
        return "level2_2nd_" + obj.toolName;
    }

    public string getToolLockId(BaseTool tool)
	{
		return "level2_1st_" + tool.toolName;
	}

	private void AddTools(BaseTool[] tools)
	{
        m_toolsList.Add(tools);
	}

    /// <summary>
    /// 获取BaseTool
    /// </summary>
    /// <param name="toolName"></param>
    /// <returns></returns>
    public BaseTool getTool(string toolName)
    {
        // The first tool whose toolName matches exactly is returned; the result is null when none
        // match.
        foreach (BaseTool[] tools in m_toolsList)
        {
            foreach (BaseTool tool in tools)
            {
                if (tool.toolName.Equals(toolName))
                {
                    return tool;
                }
            }
        }
        return null;
    }


    /// <summary>
    /// Does nothing when the id is not locked. Otherwise it marks the tool locked and adds a
    /// LockIcon whose unlock callback plays the effect and unlocks the tool.
    /// </summary>
    public void lockTool(BaseTool tool, string toolLockId, StoreManager.MiniStoreType shopType)
    {
        UnlockManager.UnLockTime localtime = UnlockManager.UnLockTime.UnLockInTime;

        if (UnlockManager.instance.Islocked(localtime, toolLockId, shopType))
        {
            tool.SetLocked();

            LockIcon lockIcon = tool.gameObject.AddComponent<LockIcon>();
            lockIcon.unlockTime = localtime;
            lockIcon.lockSprite = lockSprite;
            lockIcon.id = toolLockId;
            lockIcon.isLocked = true;
            lockIcon.lockImgPos = new Vector3(30, -30, 0);
            lockIcon.shopType = shopType;
            lockIcon.UnlockedAction += delegate (LockIcon icon)
			{
				Unlocked(icon);
				tool.SetUnlocked();
			};
        }
    }

    private void Unlocked(LockIcon lockIcon)
	{
        GameObject paritcles = GameObject.Instantiate<GameObject>(Resources.Load<GameObject>(GameData.Instance.projectPrivateSymbol + "/particles_dress1"));
        paritcles.transform.SetParent(GameObject.Find("/Content").transform, false);
        paritcles.transform.position = lockIcon.transform.position;
        AudioManager.Instance.PlaySoundEffect(GameData.Instance.projectPrivateSymbol + "/UI/shiny", 1f, 0, true);
    }
}
