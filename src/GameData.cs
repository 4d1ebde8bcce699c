/*
 * Holds the player's saved progress and settings in one lazily created singleton backed by
 * PlayerPrefs. loadDatas copies the stored values into fields; until it runs, the getters return
 * the field initializers. Setters write the field and its PlayerPrefs key together and call
 * PlayerPrefs.Save straight away. Some state lives only in memory and resets each launch: the
 * rate-us counter, the head position and the ads flag.
 */
using System;
using UnityEngine;

public class GameData
{
	private GameData()
	{
	}

	public string projectPrivateSymbol
	{
		get
		{
			return "DUG1001";
		}
	}

	public bool AudioOn
	{
		get
		{
			return this.m_AudioOn;
		}
	}

	public int MaxAvailableId
	{
		get
		{
			return this.m_maxAvailableId;
		}
	}

	public int CharacterSitLevelId
	{
		get
		{
			return this.m_characterSitLevelId;
		}
	}

	public int CharacterSitLevelIdLast
	{
		get
		{
			return this.m_characterSitLevelIdLast;
		}
	}

	public int MaxScore
	{
		get { return this.m_maxScore; }
		set
		{
			this.m_maxScore = value;
			PlayerPrefs.SetInt("dsjgkf15g4fdgh45fg4h5fgh45fs3df4g5dfg51b", this.m_maxScore);
			PlayerPrefs.Save();
		}
	}

	public static GameData Instance
	{
		get
		{
			if (GameData.m_instance == null)
			{
				GameData.m_instance = new GameData();
			}
			return GameData.m_instance;
		}
	}

	public void loadDatas()
	{
		// Defaults when nothing is stored: audio on, level 1 available, character on level 1,
		// score 0, rate-us not touched, no level complete. The key literals are the same strings
		// as the private key constants below.
		this.m_AudioOn = (PlayerPrefs.GetInt("r7c417ew5f26a1b6fgd458s2a1df5as6d5f454rv", 1) != 1) ? false : true;
		this.m_maxAvailableId = PlayerPrefs.GetInt("dfkjksdfj454dgd14545dfg21d5f45dg1ds5gas5", 1);
		this.m_characterSitLevelId = PlayerPrefs.GetInt("df45f4gsdfg14tr125u5kiol4iol255a1cdc12xc", 1);
		// The previous position is not stored, so after a load it equals the current one.
		this.m_characterSitLevelIdLast = this.m_characterSitLevelId;
		this.m_maxScore = PlayerPrefs.GetInt("dsjgkf15g4fdgh45fg4h5fgh45fs3df4g5dfg51b", 0);
		this._touchedRateUs = (PlayerPrefs.GetInt("TouchedRateUs", 0) != 1) ? false : true;
		this._MaxCompleteLevel = PlayerPrefs.GetInt("MaxCompleteLevel", 0);
		string completeInfoStr = PlayerPrefs.GetString("df478g456df4g56d4sf8ghds5v14a5sd8f4ds845", string.Empty);
		this.initCompleteInfo(completeInfoStr);
	}

	private void initCompleteInfo(string completeInfoStr)
	{
		Debug.Log("get completeInfo--------->" + completeInfoStr);
		for (int i = 0; i < this.m_LevelsCompleteInfo.Length; i++)
		{
			this.m_LevelsCompleteInfo[i] = 0;
		}
		// Parses the string that completeLevel writes: "1-0-1-0-0-0-" sets slots 0 and 2 to 1. The
		// trailing empty piece is skipped and pieces past the sixth are ignored. A non-numeric
		// piece makes int.Parse throw.
		string[] pieces = completeInfoStr.Split(new char[]
		{
			'-'
		});
		for (int j = 0; j < pieces.Length; j++)
		{
			if (j < this.m_LevelsCompleteInfo.Length && pieces[j] != null)
			{
				if (!pieces[j].Equals(string.Empty))
				{
					this.m_LevelsCompleteInfo[j] = int.Parse(pieces[j]);
				}
			}
		}
	}

	/// <summary>
	/// True while the stored flag is 0, which is also the default when the key is missing.
	/// </summary>
	public bool isFirstRun()
	{
		return (PlayerPrefs.GetInt("okddf45fg12xc1v5g2asd2df3bg1cxv3asd1asdc", 0) != 0) ? false : true;
	}

	public void setFirstRun(bool first)
	{
		// Storage is inverted: setFirstRun(false) writes 1, after which isFirstRun returns false.
		int value = (!first) ? 1 : 0;
		PlayerPrefs.SetInt("okddf45fg12xc1v5g2asd2df3bg1cxv3asd1asdc", value);
		PlayerPrefs.Save();
	}

	public int MaxCompleteLevel
	{
		get
		{
			return this._MaxCompleteLevel;
		}
		// Only raises the value. A smaller or equal value changes nothing and writes nothing.
		set
		{
			if (value > this._MaxCompleteLevel)
			{
				this._MaxCompleteLevel = value;
				PlayerPrefs.SetInt("MaxCompleteLevel", value);
				PlayerPrefs.Save();
			}
		}
	}

	public void initGameData()
	{
	}

	public void setAudioOn(bool isOn)
	{
		this.m_AudioOn = isOn;
		int value = (!isOn) ? 0 : 1;
		PlayerPrefs.SetInt("r7c417ew5f26a1b6fgd458s2a1df5as6d5f454rv", value);
		PlayerPrefs.Save();
	}

	public bool isLevelComplete(int levelId)
	{
		// levelId is 1-based. Ids above the six slots return false instead of indexing out of
		// range.
		return levelId <= this.m_LevelsCompleteInfo.Length && this.m_LevelsCompleteInfo[levelId - 1] > 0;
	}

	public void completeLevel(int levelId, int isComplete)
	{
		if (levelId > this.m_LevelsCompleteInfo.Length)
		{
			return;
		}
		// Any positive isComplete counts as done, and the whole array is rewritten. For example,
		// levels 1 and 3 done gives "1-0-1-0-0-0-", so stored values collapse to 0 or 1.
		this.m_LevelsCompleteInfo[levelId - 1] = isComplete;
		string completeInfoStr = string.Empty;
		for (int i = 0; i < this.m_LevelsCompleteInfo.Length; i++)
		{
			if (this.m_LevelsCompleteInfo[i] > 0)
			{
				completeInfoStr += "1-";
			}
			else
			{
				completeInfoStr += "0-";
			}
		}
		Debug.Log("construct completeInfo--------->" + completeInfoStr);
		PlayerPrefs.SetString("df478g456df4g56d4sf8ghds5v14a5sd8f4ds845", completeInfoStr);
		PlayerPrefs.Save();
	}

	public void setMaxAvailableId(int levelId)
	{
		// Ids below 1 are ignored. There is no upper bound and no check that the id grows.
		if (levelId < 1)
		{
			return;
		}
		this.m_maxAvailableId = levelId;
		PlayerPrefs.SetInt("dfkjksdfj454dgd14545dfg21d5f45dg1ds5gas5", levelId);
		PlayerPrefs.Save();
	}

	/// <summary>
	/// The old position becomes CharacterSitLevelIdLast and the new one is saved. MaxCompleteLevel
	/// is raised to levelId + 1, so 3 gives 4 if that is higher. Reaching level 5 clears the
	/// first-run flag, and every move sets the in-memory ads flag.
	/// </summary>
	public void setCharacterPosition(int levelId)
	{
		this.m_characterSitLevelIdLast = this.m_characterSitLevelId;
		this.m_characterSitLevelId = levelId;
		PlayerPrefs.SetInt("df45f4gsdfg14tr125u5kiol4iol255a1cdc12xc", levelId);
		PlayerPrefs.Save();
		if (levelId == 5)
		{
			this.setFirstRun(false);
		}
		this.MaxCompleteLevel = levelId + 1;
		this.IsShowAdsInMH = true;
	}

	public void setRateUsNum()
	{
		this.m_rateUs++;
	}

	/// <summary>
	/// setRateUsNum counts the events. Once three or more are counted, the next check resets the
	/// count to 0 and returns true unless rate-us was already touched. The count resets even when
	/// the check returns false, so three more events are needed before the next true.
	/// </summary>
	public bool checkShowRateUs()
	{
		if (this.m_rateUs >= 3)
		{
			this.m_rateUs = 0;
			if (!this.touchedRateUs)
			{
				return true;
			}
		}
		return false;
	}

	public bool touchedRateUs
	{
		get
		{
			return this._touchedRateUs;
		}
		set
		{
			this._touchedRateUs = value;
			PlayerPrefs.SetInt("TouchedRateUs", (!this._touchedRateUs) ? 0 : 1);
			PlayerPrefs.Save();
		}
	}

	public int getHeadPos()
	{
		return this.headPosLevel;
	}

	public void setHeadPos(int level)
	{
		this.headPosLevel = level;
	}

	public bool ShowAdsInMH
	{
		get
		{
			return this.IsShowAdsInMH;
		}
		set
		{
			this.IsShowAdsInMH = value;
		}
	}

	private const string FirstRunKey = "okddf45fg12xc1v5g2asd2df3bg1cxv3asd1asdc";

	private const string AudioSwitchKey = "r7c417ew5f26a1b6fgd458s2a1df5as6d5f454rv";

	private const string MaxAvailableKey = "dfkjksdfj454dgd14545dfg21d5f45dg1ds5gas5";

	private const string CompleteInfoKey = "df478g456df4g56d4sf8ghds5v14a5sd8f4ds845";

	private const string CharacterPositionKey = "df45f4gsdfg14tr125u5kiol4iol255a1cdc12xc";

	private const string MaxScoreKey = "dsjgkf15g4fdgh45fg4h5fgh45fs3df4g5dfg51b";

	private const string TouchedRateUs = "TouchedRateUs";

	private const string MaxCompleteLevelKey = "MaxCompleteLevel";

	private const string CharacterName = "NerdyGirl";

	private const string ProjectPrivateSymbol = "DUG1001";

	private int m_maxScore;

	private static GameData m_instance = null;

	/// <summary>
	/// Not saved; it starts at 1 each launch.
	/// </summary>
	public int CurrentLevelId = 1;

	private bool m_AudioOn = true;

	private int m_maxAvailableId = 1;

	/// <summary>
	/// Six slots, indexed by levelId - 1. isLevelComplete and completeLevel both rely on this size.
	/// </summary>
	private int[] m_LevelsCompleteInfo = new int[6];

	private int m_characterSitLevelId = 1;

	private int m_characterSitLevelIdLast = 1;

	private int _MaxCompleteLevel;

	private int m_rateUs;

	private bool _touchedRateUs;

	private int headPosLevel = 1;

	private bool IsShowAdsInMH;
}
