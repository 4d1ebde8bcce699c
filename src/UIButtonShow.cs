/*
 * Shows and hides the shared HUD buttons of the scene: a level's home and camera buttons
 * (LevelPublicUIBtn) and the home, store and music buttons (PublicUIButtonManager). Only the
 * buttons are switched, so their managers stay active and can be found again.
 */
using UnityEngine;

public static class UIButtonShow
{
	public static void ShowUIButton()
	{
		SetButtonsActive(true);
	}

	public static void HideUIButton()
	{
		SetButtonsActive(false);
	}

	private static void SetButtonsActive(bool active)
	{
		LevelPublicUIBtn levelBtns = Object.FindObjectOfType<LevelPublicUIBtn>();
		if (levelBtns)
		{
			SetActive(levelBtns._BtnHome, active);
			SetActive(levelBtns._BtnCamera, active);
		}
		PublicUIButtonManager publicBtns = Object.FindObjectOfType<PublicUIButtonManager>();
		if (publicBtns)
		{
			SetActive(publicBtns._BtnHome, active);
			SetActive(publicBtns._BtnStore, active);
			SetActive(publicBtns._BtnMusic, active);
		}
	}

	private static void SetActive(Transform btn, bool active)
	{
		if (btn)
		{
			btn.gameObject.SetActive(active);
		}
	}
}
