/*
 * Gathers every BaseTool under the tools plate so callers can look one up by toolName, build lock
 * ids, and lock a tool through UnlockManager. Locking marks the tool and attaches a configured
 * LockIcon. When that icon reports an unlock, the tool is unlocked and a particle effect and a
 * sound play at the icon.
 */
using UnityEngine;
using System.Collections.Generic;

public class L5MedicUI : UIManager {

    public ToolsPlate toolsPlate;
    /// <summary>
    /// AddTools appends whole groups; getTool scans the groups in insertion order and returns the
    /// first match, or null if none matches.
    /// </summary>
    private List<BaseTool[]> m_toolsList = new List<BaseTool[]>();
    public Sprite lockSprite;
  
	
    protected override void Start() {
        // Without a plate no tools are registered, so getTool returns null for every name.
        if (toolsPlate != null) {            
            initTools();
        }
    }

    private void initTools() {
        var allTools = toolsPlate.GetComponentsInChildren<BaseTool>();
        AddTools(allTools);
    }


    /// <summary>
    /// The two ids differ in prefix and in source: this one uses the GameObject name, getToolLockId
    /// uses toolName.
    /// </summary>
    public string get2ndToolLockId(BaseTool obj) {
        return "level5_2nd_" + obj.name;
    }

    public string getToolLockId(BaseTool tool) {
        return "level5_1st_" + tool.toolName;
    }


    void AddTools(BaseTool[] tools) {

        m_toolsList.Add(tools);
    }


    public BaseTool getTool(string toolName) {
        foreach (var tools in m_toolsList) {
            foreach (var tool in tools) {
                if (tool.toolName.Equals(toolName)) {
                    return tool;
                }
            }
        }
        return null;
    }

    public void lockTool(BaseTool tool,string toolLockId,StoreManager.MiniStoreType shopType) {

        UnlockManager.UnLockTime time = UnlockManager.UnLockTime.UnLockInTime;

        // Only a tool that is currently locked gets a LockIcon; a tool that is already unlocked is
        // left untouched.
        if (UnlockManager.instance.Islocked(time, toolLockId, shopType)) {

            tool.SetLocked();
            var lockIcon = tool.gameObject.AddComponent<LockIcon>();
            lockIcon.unlockTime = time;
            lockIcon.lockSprite = lockSprite;
            lockIcon.id = toolLockId;
            lockIcon.isLocked = true;
            lockIcon.lockImgPos = new Vector2(30, -30);
            lockIcon.shopType = shopType;

            lockIcon.UnlockedAction += (icon) => {
                tool.SetUnlocked();
                this.Unlocked(icon);
            };
        }
    }


    void Unlocked(LockIcon lockIcon) {
        var go = Object.Instantiate(Resources.Load<GameObject>(GameData.Instance.projectPrivateSymbol + "/particles_dress1"));
        go.transform.SetParent(GameObject.Find("/Content").transform, false);
        go.transform.position = lockIcon.transform.position;

        AudioManager.Instance.PlaySoundEffect(GameData.Instance.projectPrivateSymbol + "/UI/shiny", 1);

        var mask = lockIcon.transform.Find("Mask");
        if (mask != null && mask.gameObject.active) {
            //its in storemanger ,but not last  stage ,still can drag from tools storemanger
            lockIcon.GetComponent<UGUIDrag>().enabled = false;            
        }
    }


}
