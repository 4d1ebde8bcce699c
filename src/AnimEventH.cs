using System;
using UnityEngine;

/// <summary>
/// Sits beside an Animator; the clip's animation event calls onFrameEvent, which raises
/// frameEvent.
/// </summary>
public class AnimEventH : MonoBehaviour
{
    public Action frameEvent;

    public void onFrameEvent()
    {
        if (frameEvent != null)
        {
            frameEvent();
        }
    }
}
