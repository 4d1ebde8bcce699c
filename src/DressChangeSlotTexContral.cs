using UnityEngine;

/// <summary>
/// Slot texture switcher on a model, referenced from L5MedicContent's inspector; no member is used.
/// </summary>
public class DressChangeSlotTexContral : MonoBehaviour
{
}
