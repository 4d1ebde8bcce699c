/*
 * Keeps tool-tip markers as children of one scene-wide instance, published in Instance on Awake
 * and cleared on destroy. showIndicator instantiates a ToolTips from the given prefab, falling
 * back to tipsPrefab, and parents it here. Removal destroys either all children or the first one
 * with a given name.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

/// <summary>
/// 提示，hover 后起效果
/// </summary>
public class Indicators : MonoBehaviour
{
    public ToolTips tipsPrefab;

    public static Indicators Instance = null;
    private void Awake()
    {
        Instance = this;
    }

    private void OnDestroy()
    {
        Instance = null;
    }

    /// <param name="pos">共世界坐标系且待显示物体的位置</param>
    public void showIndicator(Vector3 pos, string name, ToolTips.Direction dire = ToolTips.Direction.FACE_DEFAULT, ToolTips prefab = null)
    {
        ToolTips tips = null;
        // If neither prefab is set, the call does nothing.
        if (prefab != null)
        {
            tips = prefab;
        }
        else if (tipsPrefab != null)
        {
            tips = tipsPrefab;
        }

        if (tips == null)
        {
            return;
        }

        ToolTips tool = Instantiate(tips);
        // worldPositionStays false keeps the prefab's local layout under this transform.
        tool.transform.SetParent(this.transform, false);

        // FACE_DEFAULT selects the ToolTips overload that takes no direction.
        if (dire == ToolTips.Direction.FACE_DEFAULT)
        {
            tool.showIndicator(pos, name);
        }
        else
        {
            tool.showIndicator(pos, dire, name);
        }
    }

    public void removeIndicators()
    {
        for (int i = 0; i < this.transform.childCount; i++)
        {
            // Destroy takes effect at the end of the frame, so childCount and the indices stay
            // stable through the loop.
            Destroy(this.transform.GetChild(i).gameObject);
        }
    }



    public void removeIndicator(string indicatorName)
    {
        for (int i = 0; i < this.transform.childCount; i++)
        {
            GameObject indicator = this.transform.GetChild(i).gameObject;
            // Compares against the instance's GameObject name and destroys only the first match.
            if (indicator.name.Equals(indicatorName))
            {
                Destroy(indicator);
                break;
            }
        }
    }
}
