using UnityEngine;

/// <summary>
/// Tray of second-level items: each load replaces the panel it shows with a new one.
/// </summary>
public class SecondTools : ToolsPlate
{
    private Transform m_panel;

    /// <summary>
    /// Instantiates the panel prefab at resPath under this tray and returns its root.
    /// </summary>
    public Transform loadSecondTools(string resPath)
    {
        if (m_panel != null)
        {
            Destroy(m_panel.gameObject);
        }
        GameObject panel = Instantiate(ResourcesLoader.loadResources(resPath)) as GameObject;
        m_panel = panel.transform;
        m_panel.SetParent(transform, false);
        return m_panel;
    }
}
