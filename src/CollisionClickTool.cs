/*
 * On a click, disables every tracked collider, raises OnPastered with this tool for each one and
 * plays a click sound. ResetStatus re-enables them.
 */
using UnityEngine;

/// <summary>
/// 点击贴图
/// </summary>
public class CollisionClickTool : CollisionTriggerTool {

    public event System.Action<CollisionClickTool, Collider2D> OnPastered;

    public int toolIndex;

    /// <summary>
    /// A click applies to all tracked colliders at once, with no hover filtering.
    /// </summary>
    protected override void OnClickTool()
    { 
        base.OnClickTool();

        foreach (Collider2D col in colliders)
        {
            pasterOn(col);
        }
    }

    private void pasterOn(Collider2D col)
    {//贴图完后
        col.enabled = false;
        if(OnPastered != null)
        {
            OnPastered(this, col);
        }
        // The sound path is prefixed with GameData's projectPrivateSymbol.
        AudioManager.Instance.PlaySoundEffect(GameData.Instance.projectPrivateSymbol+"/Tools/button36", 0.8f, 0f, true);
    }

    public override void ResetStatus()
    {
        base.ResetStatus();
        foreach (Collider2D col in colliders)
        {
            col.enabled = true;
        }
    }
}
