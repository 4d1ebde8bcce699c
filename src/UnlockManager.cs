/*
 * The purchase flags (full version, levels, decoration, ad removal) and the items unlocked one by
 * one. StoreManager sets the flags after a purchase or a restore; every value is kept in
 * PlayerPrefs at once and read back by loadData at launch.
 */
using UnityEngine;

public class UnlockManager
{
	public enum UnLockTime
	{
		UnLockInTime,
	}

	private static UnlockManager m_instance;

	public static UnlockManager instance
	{
		get
		{
			if (m_instance == null)
			{
				m_instance = new UnlockManager();
			}
			return m_instance;
		}
	}

	private const string KEY_FULL = "unlock_full";
	private const string KEY_LEVELS = "unlock_levels";
	private const string KEY_DECORATION = "unlock_decoration";
	private const string KEY_ADS = "unlock_ads";

	private bool m_isFullUnlocked;
	private bool m_isLevelsUnlocked;
	private bool m_isDecorationUnlocked;
	private bool m_isAdsUnlocked;

	public bool isFullUnlocked
	{
		get { return m_isFullUnlocked; }
		set { m_isFullUnlocked = value; SaveFlag(KEY_FULL, value); }
	}

	public bool isLevelsUnlocked
	{
		get { return m_isLevelsUnlocked; }
		set { m_isLevelsUnlocked = value; SaveFlag(KEY_LEVELS, value); }
	}

	public bool isDecorationUnlocked
	{
		get { return m_isDecorationUnlocked; }
		set { m_isDecorationUnlocked = value; SaveFlag(KEY_DECORATION, value); }
	}

	public bool isAdsUnlocked
	{
		get { return m_isAdsUnlocked; }
		set { m_isAdsUnlocked = value; SaveFlag(KEY_ADS, value); }
	}

	public void loadData()
	{
		m_isFullUnlocked = PlayerPrefs.GetInt(KEY_FULL, 0) == 1;
		m_isLevelsUnlocked = PlayerPrefs.GetInt(KEY_LEVELS, 0) == 1;
		m_isDecorationUnlocked = PlayerPrefs.GetInt(KEY_DECORATION, 0) == 1;
		m_isAdsUnlocked = PlayerPrefs.GetInt(KEY_ADS, 0) == 1;
	}

	/// <summary>
	/// An item is open once it was saved unlocked, or when its shop type is bought: decoration by
	/// the decoration or full purchase, the level types by the levels or full purchase.
	/// </summary>
	public bool Islocked(UnLockTime time, string id, StoreManager.MiniStoreType shopType)
	{
		if (PlayerPrefs.GetInt(ItemKey(time, id), 0) == 1 || m_isFullUnlocked)
		{
			return false;
		}
		if (shopType == StoreManager.MiniStoreType.DECORATION)
		{
			return !m_isDecorationUnlocked;
		}
		if (shopType == StoreManager.MiniStoreType.LEVEL_SCENE || shopType == StoreManager.MiniStoreType.LEVEL_TOOL)
		{
			return !m_isLevelsUnlocked;
		}
		return true;
	}

	public void SaveUnlock(UnLockTime time, string id)
	{
		PlayerPrefs.SetInt(ItemKey(time, id), 1);
		PlayerPrefs.Save();
	}

	private string ItemKey(UnLockTime time, string id)
	{
		return "unlock_" + time + "_" + id;
	}

	private void SaveFlag(string key, bool value)
	{
		PlayerPrefs.SetInt(key, value ? 1 : 0);
		PlayerPrefs.Save();
	}
}
