using UnityEngine;
using DG.Tweening;

/// <summary>
/// Hand hint. The caller destroys its GameObject to remove it; a loop count of -1 repeats until
/// then.
/// </summary>
public class FingerTips : MonoBehaviour
{
    public static FingerTips Create(Transform parent)
    {
        GameObject go = new GameObject("FingerTips");
        go.AddComponent<SpriteRenderer>().sprite = Resources.Load<Sprite>(GameData.Instance.projectPrivateSymbol + "/UI/finger");
        go.transform.SetParent(parent, false);
        return go.AddComponent<FingerTips>();
    }

    /// <summary>
    /// Moves the hand from one world position to another, starting over each time.
    /// </summary>
    public void showTips(Vector3 from, Vector3 to, float duration, int loops = -1)
    {
        transform.position = from;
        transform.DOMove(to, duration).SetLoops(loops, LoopType.Restart);
    }

    /// <summary>
    /// Pulses the hand at a world position between two scales.
    /// </summary>
    public void showScale(Vector3 pos, Vector3 fromScale, Vector3 toScale, float duration, int loops)
    {
        transform.position = pos;
        transform.localScale = fromScale;
        transform.DOScale(toScale, duration).SetLoops(loops, LoopType.Yoyo);
    }
}
