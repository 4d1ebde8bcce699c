using UnityEngine;

/// <summary>
/// The game's mask over a sprite: maskSize is the visible part, so ProgressBar shows its fill by
/// widening it. Not Unity's SpriteMask.
/// </summary>
public class SpriteMask : MonoBehaviour
{
	public Rect maskSize;
}
