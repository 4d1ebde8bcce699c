/*
 * Collects the tools of one or two plates and finds them by toolName for the scene code. On the
 * second plate every odd-indexed tool is checked against the unlock system. Tools found locked get
 * a LockIcon whose unlock action releases the tool and plays a reward effect.
 */
using UnityEngine;
using UnityEngine.UI;
using System;
using System.Collections.Generic;
using DG.Tweening;

public class L4CompeteUI : UIManager
{
    public ToolsPlate toolsPlate;
    public ToolsPlate toolsPlate2nd;
    /// <summary>
    /// One array per plate, first plate first, so getTool returns the first plate's match when
    /// names repeat, and null when nothing matches.
    /// </summary>
    private List<BaseTool[]> m_toolsList = new List<BaseTool[]>();
    
    public Sprite lockSprite;
    protected override void Start()
    {
        if (toolsPlate != null)
        {
            initTools();
        }
        if(toolsPlate2nd!=null)
        {
            init2ndTools();
        }
    }

    void initTools()
    {
        BaseTool[] tools = toolsPlate.GetComponentsInChildren<BaseTool>();
        AddTools(tools);
    }
    void init2ndTools()
    {
        BaseTool[] tools = toolsPlate2nd.GetComponentsInChildren<BaseTool>();
        AddTools(tools);
        for (int j = 0; j < tools.Length; j++)
        {
            // Odd indices only: with six tools, indices 1, 3 and 5 may be locked and 0, 2 and 4
            // stay free.
            if (j % 2 == 1)
            {
                lockTool(tools[j], get2ndToolLockId(tools[j]), StoreManager.MiniStoreType.DECORATION);
            }
        }
    }

    /// <summary>
    /// Built from the GameObject name, while getToolLockId uses toolName, so the two id kinds can
    /// differ for the same tool.
    /// </summary>
    public string get2ndToolLockId(BaseTool obj)
    {
        string id = "level4_2nd_" + obj.name;
        return id;
    }
    public string getToolLockId(BaseTool tool)
    {

        string id = "level4_1st_" + tool.toolName;
        return id;
    }
    private void AddTools(BaseTool[] tools)
    {
        m_toolsList.Add(tools);
    }

    public BaseTool getTool(string toolName)
    {
        foreach(BaseTool[] tools in m_toolsList)
        {
            foreach(BaseTool tool in tools)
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
    /// Tools the unlock manager reports as unlocked are left untouched. Locked ones are marked and
    /// get a LockIcon carrying the same id, time and shop type used for the check.
    /// </summary>
    public void lockTool(BaseTool tool, string toolLockId, StoreManager.MiniStoreType shopType)
    {
        UnlockManager.UnLockTime unlocktime = UnlockManager.UnLockTime.UnLockInTime;
        bool islock = UnlockManager.instance.Islocked(unlocktime, toolLockId, shopType);
        if (islock)
        {
            tool.SetLocked();
            LockIcon lockIcon = tool.gameObject.AddComponent<LockIcon>();
            lockIcon.unlockTime = unlocktime;
            lockIcon.lockSprite = lockSprite;
            lockIcon.id = toolLockId;
            lockIcon.isLocked = true;
            lockIcon.lockImgPos = new Vector2(30, -30);
            lockIcon.shopType = shopType;
            lockIcon.UnlockedAction += delegate (LockIcon icon) {
                tool.SetUnlocked();
                Unlocked(icon);
            };
        }
    }
    /// <summary>
    /// Plays particles under /Content at the icon and a sound. If the icon has an active child
    /// named Mask, it also turns off dragging on the tool.
    /// </summary>
    private void Unlocked(LockIcon lockIcon)
    {
        GameObject particles = Instantiate(Resources.Load<GameObject>(GameData.Instance.projectPrivateSymbol + "/particles_dress1"));
        particles.transform.SetParent(GameObject.Find("/Content").transform, false);
        particles.transform.position = lockIcon.transform.position;
        AudioManager.Instance.PlaySoundEffect(GameData.Instance.projectPrivateSymbol + "/UI/shiny",1,0,true);
        Transform masktransform = lockIcon.transform.Find("Mask");
        if(masktransform!=null&&masktransform.gameObject.active)
        {
            lockIcon.GetComponent<UGUIDrag>().enabled = false;
        }
    }
}
