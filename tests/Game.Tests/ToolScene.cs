// The host's part for the tool tests: the level's frame with the hint markers' prefab, tools at
// Home with their drag, 1x1 targets with a collider and a sprite, and the player's rubbing.
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

/// <summary>Runs a check each frame, as the player's eye watches the screen.</summary>
public class ToolWatch : MonoBehaviour
{
    public Action each;
    void Update() { each(); }
}

public static class ToolScene
{
    public static readonly Vector3 Home = new Vector3(-4, -3, 0);

    /// <summary>Camera, /Canvas, Indicators with a ToolTips prefab, /progressPath, tool prefabs.</summary>
    public static void Build()
    {
        MiniGames12.Host();
        GameObject tips = new GameObject("ToolTips");
        Indicators.Instance.tipsPrefab = tips.AddComponent<ToolTips>();
        FlowScenes.Register(tips);
    }

    public static ProgressBar Bar { get { return GameObject.Find("/progressPath").GetComponentInChildren<ProgressBar>(); } }

    public static Transform Markers { get { return Indicators.Instance.transform; } }

    /// <summary>A tool at Home, its drag hitting with the tool's own point, its image a child.</summary>
    public static T Tool<T>(params Collider2D[] targets) where T : BaseTool
    {
        GameObject go = new GameObject(typeof(T).Name);
        go.transform.position = Home;
        go.AddComponent<UGUIDrag>().triggerPos = go.transform;
        T tool = go.AddComponent<T>();
        tool.tool_default_Image = Scenes.Child(go, "image").AddComponent<Image>();
        CollisionTriggerTool trigger = tool as CollisionTriggerTool;
        if (trigger != null) trigger.colliders = targets;
        return tool;
    }

    public static BoxCollider2D Target(string name, float x, float y, Component parent = null)
    {
        GameObject go = new GameObject(name);
        if (parent != null) go.transform.SetParent(parent.transform, false);
        go.transform.position = new Vector3(x, y, 0);
        go.AddComponent<SpriteRenderer>();
        return go.AddComponent<BoxCollider2D>();
    }

    /// <summary>After a frame for the scene to start, drags the tool onto each point in turn,
    /// `frames` frames to get there and as many held on it, then lets go.</summary>
    public static void Rub(Component tool, int frames, params Vector3[] points)
    {
        List<Vector3> path = new List<Vector3>();
        foreach (Vector3 p in points) path.AddRange(new[] { p, p });
        Sweep(tool, frames, path.ToArray());
    }

    /// <summary>After a frame for the scene to start, drags the tool along the path without halting.</summary>
    public static void Sweep(Component tool, int frames, params Vector3[] path)
    {
        EngineLoop.Tick(EngineLoop.FrameTime);
        Pointer.Drag(tool.gameObject, frames, path);
    }

    /// <summary>A container of targets item1..itemN in a row from (0, y), and a plate at (3, y).</summary>
    public static Transform Items(float y, int n, out Plate plate)
    {
        Transform items = new GameObject("items").transform;
        for (int i = 1; i <= n; i++) Target("item" + i, i - 1, y, items);
        plate = Target("plate", 3, y).gameObject.AddComponent<Plate>();
        return items;
    }

    public static Vector3 At(Component c) { return c.transform.position; }

    public static Func<int> Count(UnityEvent e)
    {
        int n = 0;
        e.AddListener(() => n++);
        return () => n;
    }

    public static float Alpha(Component c) { return c.GetComponent<SpriteRenderer>().color.a; }

    public static void Watch(Action each) { new GameObject("watch").AddComponent<ToolWatch>().each = each; }

    public static Sprite Sprite() { return UnityEngine.Sprite.Create(new Texture2D(4, 4), new Rect(0, 0, 4, 4), Vector2.zero); }
}
