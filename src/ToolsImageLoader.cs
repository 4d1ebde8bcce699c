using System;
using UnityEngine;
using DG.Tweening;

/// <summary>
/// On the root of a second-level panel. Its select button stays hidden until the player has
/// picked an item; pressing it raises OnSelectItem once.
/// </summary>
public class ToolsImageLoader : MonoBehaviour
{
    public UIButtonDown selectBtn;

    public event Action OnSelectItem;

    void Start()
    {
        selectBtn.AddListener(onSelectBtn);
        selectBtn.gameObject.SetActive(false);
    }

    public void showSelectBtn()
    {
        if (!selectBtn.gameObject.activeSelf)
        {
            selectBtn.gameObject.SetActive(true);
            selectBtn.transform.localScale = Vector3.zero;
            selectBtn.transform.DOScale(Vector3.one, 0.3f).SetEase(Ease.OutBack);
        }
    }

    void onSelectBtn()
    {
        selectBtn.gameObject.SetActive(false);
        if (OnSelectItem != null)
        {
            OnSelectItem();
        }
    }
}
