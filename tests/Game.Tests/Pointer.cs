// The host's part for input: the player's finger, sent with ExecuteEvents to the object under it,
// as Unity's input module does. Positions are in world space and turned into screen points through
// the main camera.
using UnityEngine;
using UnityEngine.EventSystems;

public static class Pointer
{
    static PointerEventData Data(Vector3 world)
    {
        PointerEventData data = new PointerEventData(EventSystem.current);
        data.position = Camera.main.WorldToScreenPoint(world);
        data.pressPosition = data.position;
        return data;
    }

    /// <summary>A tap: down, up and click on the object, then one frame.</summary>
    public static void Tap(GameObject target)
    {
        PointerEventData data = Data(target.transform.position);
        ExecuteEvents.Execute(target, data, ExecuteEvents.pointerDownHandler);
        ExecuteEvents.Execute(target, data, ExecuteEvents.pointerUpHandler);
        ExecuteEvents.Execute(target, data, ExecuteEvents.pointerClickHandler);
        EngineLoop.Tick(EngineLoop.FrameTime);
    }

    public static void Tap(Component target) { Tap(target.gameObject); }

    /// <summary>Presses on the object, drags it through the given world points (a frame each of
    /// `steps` moves between two points), then releases it.</summary>
    public static void Drag(GameObject target, params Vector3[] path) { Drag(target, 8, path); }

    public static void Drag(GameObject target, int steps, params Vector3[] path)
    {
        Vector3 at = target.transform.position;
        PointerEventData data = Data(at);
        ExecuteEvents.Execute(target, data, ExecuteEvents.pointerDownHandler);
        data.dragging = true;
        ExecuteEvents.Execute(target, data, ExecuteEvents.beginDragHandler);
        EngineLoop.Tick(EngineLoop.FrameTime);
        foreach (Vector3 to in path)
        {
            Vector3 from = at;
            for (int i = 1; i <= steps; i++)
            {
                at = Vector3.Lerp(from, to, (float)i / steps);
                Vector2 screen = Camera.main.WorldToScreenPoint(at);
                data.delta = screen - data.position;
                data.position = screen;
                ExecuteEvents.Execute(target, data, ExecuteEvents.dragHandler);
                EngineLoop.Tick(EngineLoop.FrameTime);
            }
        }
        data.dragging = false;
        ExecuteEvents.Execute(target, data, ExecuteEvents.endDragHandler);
        ExecuteEvents.Execute(target, data, ExecuteEvents.pointerUpHandler);
        EngineLoop.Tick(EngineLoop.FrameTime);
    }

    public static void Drag(Component target, params Vector3[] path) { Drag(target.gameObject, 8, path); }
}
