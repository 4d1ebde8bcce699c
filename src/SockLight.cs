/*
 * Blinks a child Image as a highlight. Start fades it out, and ShowLight runs five 0.2 s fades
 * that end fully visible after 1 s. HideLight stops that blinking and fades the image out.
 */
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Events;
using UnityEngine.EventSystems;
public class SockLight : MonoBehaviour
{
    Image _lightImg;
    private Sequence seq;
// Use this for initialization
    void Start()
    {
        _lightImg = transform.Find("Image").GetComponent<Image>();
        _lightImg.DOFade(0, 0.05f);
    }

    public void ShowLight()
    {
        seq = DOTween.Sequence();
        seq.Append(_lightImg.DOFade(1, 0.2f));
        seq.Append(_lightImg.DOFade(0, 0.2f));
        seq.Append(_lightImg.DOFade(1, 0.2f));
        seq.Append(_lightImg.DOFade(0, 0.2f));
        seq.Append(_lightImg.DOFade(1, 0.2f));
        seq.Play().OnComplete(() => {
            // Clearing seq when the blink ends lets HideLight skip Kill on a finished sequence.
            seq = null;
        });
    }

    public void HideLight()
    {
        if (seq != null)
        {
            seq.Kill();
        }

        _lightImg.DOFade(0, 0.2f);
    }
}
