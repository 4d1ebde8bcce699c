using UnityEngine;

/// <summary>
/// A level's UI root, referenced from LevelManager's inspector; no member is used.
/// </summary>
public class UIController : MonoBehaviour
{
}
