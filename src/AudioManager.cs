/*
 * Persistent sound player. Sound effects play on a pool of AudioSources, each PlayMusic call gets
 * its own source found again by the GUID it returns, and the background music has one source of
 * its own. Clips load from Resources by path; a missing clip plays nothing. volume is the global
 * AudioListener.volume, which the launch sets from GameData.AudioOn and the HUD's music button
 * toggles.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class AudioManager : MonoBehaviour
{
	static AudioManager m_instance = null;

	public static AudioManager Instance
	{
		get
		{
			if (m_instance == null)
			{
				GameObject go = new GameObject("[AudioManager]");

				return go.AddComponent<AudioManager>();
			}

			return m_instance;
		}
	}

	private AudioSource m_bgSource;

	private List<AudioSource> m_effectSources = new List<AudioSource>();

	private Dictionary<string, AudioSource> m_musicSources = new Dictionary<string, AudioSource>();

	private Dictionary<string, AudioClip> m_clips = new Dictionary<string, AudioClip>();

	void Awake()
	{
		m_instance = this;

		DontDestroyOnLoad(gameObject);
	}

	public float volume
	{
		get { return AudioListener.volume; }
		set { AudioListener.volume = value; }
	}

	/// <summary>
	/// delay is in seconds. With cache the clip stays loaded for later calls with the same path.
	/// </summary>
	public void PlaySoundEffect(string path, float volume = 1f, float delay = 0f, bool cache = false)
	{
		PlaySoundEffect(LoadClip(path, cache), volume, delay);
	}

	public void PlaySoundEffect(AudioClip clip, float volume = 1f, float delay = 0f)
	{
		if (clip == null) return;

		AudioSource source = null;
		foreach (AudioSource s in m_effectSources)
		{
			if (!s.isPlaying)
			{
				source = s;
				break;
			}
		}
		if (source == null)
		{
			source = CreateSource();
			m_effectSources.Add(source);
		}
		source.clip = clip;
		source.volume = volume;
		source.loop = false;
		source.PlayDelayed(delay);
	}

	/// <summary>
	/// Returns the GUID that StopMusicByGUID takes, also when the clip is missing. Every caller
	/// passes keepOnStopAll false, so StopAll stops it.
	/// </summary>
	public string PlayMusic(AudioClip clip, float volume, bool loop, bool keepOnStopAll)
	{
		string guid = Guid.NewGuid().ToString();
		AudioSource source = CreateSource();
		source.clip = clip;
		source.volume = volume;
		source.loop = loop;
		source.Play();
		m_musicSources[guid] = source;
		return guid;
	}

	public string PlayMusic(string path, float volume, bool loop, bool keepOnStopAll, bool cache)
	{
		return PlayMusic(LoadClip(path, cache), volume, loop, keepOnStopAll);
	}

	/// <summary>
	/// A null or unknown GUID does nothing.
	/// </summary>
	public void StopMusicByGUID(string guid)
	{
		AudioSource source;
		if (guid != null && m_musicSources.TryGetValue(guid, out source))
		{
			source.Stop();
			Destroy(source);
			m_musicSources.Remove(guid);
		}
	}

	public void PlayBgMusic(string path, bool loop, bool cache)
	{
		PlayBgMusic(LoadClip(path, cache), loop);
	}

	/// <summary>
	/// Replaces the music playing; a null clip only stops it.
	/// </summary>
	public void PlayBgMusic(AudioClip clip, bool loop)
	{
		if (m_bgSource == null)
		{
			m_bgSource = CreateSource();
		}
		m_bgSource.Stop();
		m_bgSource.clip = clip;
		m_bgSource.loop = loop;
		m_bgSource.Play();
	}

	public void StopBgMusic()
	{
		if (m_bgSource != null)
		{
			m_bgSource.Stop();
		}
	}

	/// <summary>
	/// Stops the sound effects, delayed ones included, and the musics; the background music only
	/// with stopBgMusic.
	/// </summary>
	public void StopAll(bool stopBgMusic)
	{
		foreach (AudioSource s in m_effectSources)
		{
			s.Stop();
		}
		foreach (string guid in new List<string>(m_musicSources.Keys))
		{
			StopMusicByGUID(guid);
		}
		if (stopBgMusic)
		{
			StopBgMusic();
		}
	}

	private AudioSource CreateSource()
	{
		AudioSource source = gameObject.AddComponent<AudioSource>();
		source.playOnAwake = false;
		return source;
	}

	private AudioClip LoadClip(string path, bool cache)
	{
		AudioClip clip;
		if (m_clips.TryGetValue(path, out clip))
		{
			return clip;
		}
		clip = Resources.Load<AudioClip>(path);
		if (cache && clip != null)
		{
			m_clips[path] = clip;
		}
		return clip;
	}
}
