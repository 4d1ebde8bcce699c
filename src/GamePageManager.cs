/*
 * Base class for game scene pages. Start hooks the ad events, registers the page as
 * gamePageInstance and starts the BasePageManager preload. When the preload finishes, the unlock
 * listeners are added, the subclass Init runs, and the loading screen is taken down before
 * OnLoadingRemoved is called. Game time is frozen while an interstitial ad is shown. Short clips
 * from Resources play through one lazily added AudioSource, and a counter makes PlayRandomSound
 * play only on some calls.
 */
using System;
using System.Collections;
using UnityEngine;

public abstract class GamePageManager : BasePageManager
{
	protected GamePageManager()
	{
	}

	protected abstract void Init();

	protected abstract void OnLoadingRemoved();

	protected override void Start()
	{
		PluginManager.Instance.OnAdsShowHandler += this.OnAdsShowHandler;
		PluginManager.Instance.OnAdsRemoveHandler += this.OnAdsRemoveHandler;
		// Static reference to the most recently started page; each new page's Start replaces it.
		GamePageManager.gamePageInstance = this;
		this.StartPreLoad();
	}

	private void OnAdsShowHandler(AdType at)
	{
		// A timeScale of 0 stops time-scaled updates and tweens while the interstitial is up. The
		// remove handler sets it back to 1, not to any earlier scale.
		if (at == AdType.AdTypeInterstitialAds)
		{
			Time.timeScale = 0f;
		}
	}

	private void OnAdsRemoveHandler(AdType at)
	{
		if (at == AdType.AdTypeInterstitialAds)
		{
			Time.timeScale = 1f;
		}
	}

	/// <summary>
	/// Order matters: the listeners exist before Init runs, and RemoveLoading comes last so
	/// OnLoadingRemoved sees an initialised page.
	/// </summary>
	protected override void PreLoadComplete()
	{
		base.PreLoadComplete();
		Messenger.AddListener("event_unlock_decoration", new Action(this.OnUnlockContents));
		Messenger.AddListener("event_unlock_levels", new Action(this.OnUnlockLevels));
		this.Init();
		this.RemoveLoading();
	}

	protected void RemoveLoading()
	{
		// With a loading screen present, OnLoadingRemoved waits for its OnRemovedBesides event.
		// The handler is attached before the removal coroutine starts, so the event cannot be
		// missed. Without a loading screen it runs at once.
		if (SceneLoading2.current != null)
		{
			SceneLoading2.current.OnRemovedBesides += delegate()
			{
				Debug.Log("=====RSceneLoading2.current.OnRemovedBesides");
				this.OnLoadingRemoved();
			};
			base.StartCoroutine(SceneLoading2.current.RemoveLoading());
		}
		else
		{
			Debug.Log("=====RemoveLoading");
			this.OnLoadingRemoved();
		}
	}

	private IEnumerator RemoveLoadSc()
	{
		yield return new WaitForSeconds(0.3f);
		while (!this._eventLoadingRemoved)
		{
			yield return 0;
		}
		this.OnLoadingRemoved();
		yield break;
	}

	/// <summary>
	/// Registers on enable and unregisters on disable, so the flag is set only while the page is
	/// active.
	/// </summary>
	private void OnEnable()
	{
		Messenger.AddListener(BasePageManager.EVENT_REMOVE_LOADING, new Action(this.EventLoadingRemoved));
	}

	private void OnDisable()
	{
		Messenger.RemoveListener(BasePageManager.EVENT_REMOVE_LOADING, new Action(this.EventLoadingRemoved));
	}

	private void EventLoadingRemoved()
	{
		this._eventLoadingRemoved = true;
	}

	private UnityEngine.AudioSource soundAudio
	{
		get
		{
			// Created on first use and then kept: a non-looping source that does not play on
			// awake.
			if (this.m_soundAudio == null)
			{
				this.m_soundAudio = base.gameObject.AddComponent<UnityEngine.AudioSource>();
				this.m_soundAudio.loop = false;
				this.m_soundAudio.playOnAwake = false;
			}
			return this.m_soundAudio;
		}
	}

	protected virtual void OnUnlockContents()
	{
	}

	protected virtual void OnUnlockLevels()
	{
	}

	public void SetSounds(string[] snd)
	{
		this.sounds = snd;
	}

	/// <summary>
	/// Setting the counter to randCount makes the next PlayRandomSound wrap to 0 and play.
	/// </summary>
	public void ResetSoundRandCount()
	{
		this.m_randCount = this.randCount;
	}

	/// <summary>
	/// With randCount 3, m_randCount starts at 3, so the first call wraps it to 0 and plays. The
	/// next two calls give 1 and 2 and stay silent, and the fourth wraps and plays. The random pick
	/// repeats until it differs from the last index, so sounds needs at least two entries once a
	/// sound has played.
	/// </summary>
	public void PlayRandomSound()
	{
		this.m_randCount++;
		if (this.m_randCount >= this.randCount)
		{
			this.m_randCount = 0;
		}
		if (this.m_randCount == 0)
		{
			for (;;)
			{
				int soundIndex = UnityEngine.Random.Range(0, this.sounds.Length);
				if (this.m_soundIndex != soundIndex)
				{
					this.m_soundIndex = soundIndex;
					break;
				}
			}
			AudioClip clip = Resources.Load<AudioClip>(this.sounds[this.m_soundIndex]);
			this.soundAudio.PlayOneShot(clip);
		}
	}

	/// <summary>
	/// Always plays, but still advances the counter, which shifts when PlayRandomSound next plays.
	/// </summary>
	public void PlayRandomSoundImmediately()
	{
		this.m_randCount++;
		for (;;)
		{
			int soundIndex = UnityEngine.Random.Range(0, this.sounds.Length);
			if (this.m_soundIndex != soundIndex)
			{
				this.m_soundIndex = soundIndex;
				break;
			}
		}
		AudioClip clip = Resources.Load<AudioClip>(this.sounds[this.m_soundIndex]);
		this.soundAudio.PlayOneShot(clip);
	}

	/// <summary>
	/// path is relative to a Resources folder. addRandomCount also advances the PlayRandomSound
	/// counter.
	/// </summary>
	public void PlayAudio(string path, bool addRandomCount = true)
	{
		if (addRandomCount)
		{
			this.m_randCount++;
		}
		AudioClip clip = Resources.Load<AudioClip>(path);
		this.soundAudio.PlayOneShot(clip);
	}

	public void StopSound()
	{
		// Stop also cuts clips started with PlayOneShot on this source.
		this.soundAudio.Stop();
	}

	public void ShowSceneLock(int sceneId, Action onLockRemoved)
	{
		// Calls onLockRemoved straight away; no lock is shown.
		if (onLockRemoved != null)
		{
			onLockRemoved();
		}
	}

	protected override void OnDestroy()
	{
		// New Action instances still remove the earlier ones, because delegates with the same
		// target and method compare equal.
		Messenger.RemoveListener("event_unlock_decoration", new Action(this.OnUnlockContents));
		Messenger.RemoveListener("event_unlock_levels", new Action(this.OnUnlockLevels));
		PluginManager.Instance.OnAdsShowHandler -= this.OnAdsShowHandler;
		PluginManager.Instance.OnAdsRemoveHandler -= this.OnAdsRemoveHandler;
		base.OnDestroy();
	}

	[Header("Particles")]
	public ParticleSystem levelfinishParticle;

	public ParticleSystem togetherParticle;

	public ParticleSystem quanpingParticle;

	public ParticleSystem quanpingsmallParticle;

	[HideInInspector]
	public bool STEP_1;

	[HideInInspector]
	public bool STEP_2;

	[HideInInspector]
	public bool STEP_3;

	[HideInInspector]
	public bool STEP_4;

	[HideInInspector]
	public bool STEP_5;

	public static GamePageManager gamePageInstance;

	public bool _eventLoadingRemoved;

	private UnityEngine.AudioSource m_soundAudio;

	protected string[] sounds = new string[]
	{
		"common 1",
		"common 2",
		"common 3",
		"common 4",
		"common 5",
		"common 6",
		"common 7",
		"common 8",
		"common 9"
	};

	private int m_soundIndex = -1;

	/// <summary>
	/// Subclasses can change this to set how many calls pass between random sounds.
	/// </summary>
	protected int randCount = 3;

	private int m_randCount = 3;
}
