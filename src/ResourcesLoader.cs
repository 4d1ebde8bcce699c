/*
 * Loading helpers: prefabs and atlases from Resources, and images from StreamingAssets as a
 * Texture2D or a Sprite.
 */
using System;
using System.IO;
using UnityEngine;

public class ResourcesLoader
{
	private static ResourcesLoader m_instance;

	public static ResourcesLoader Instance
	{
		get
		{
			if (m_instance == null)
			{
				m_instance = new ResourcesLoader();
			}
			return m_instance;
		}
	}

	public static UnityEngine.Object loadResources(string path)
	{
		return Resources.Load(path);
	}

	public static UnityEngine.Object[] loadAllResource(string path)
	{
		return Resources.LoadAll(path);
	}

	/// <summary>
	/// Reads the png file at path under StreamingAssets (".png" is added when path has none) and
	/// calls cb with a Texture2D, or a Sprite when T is Sprite, named after the file; cb gets null
	/// when the file is absent.
	/// </summary>
	public void loadStreamingAssets<T>(string path, Action<UnityEngine.Object> cb) where T : UnityEngine.Object
	{
		if (!path.EndsWith(".png"))
		{
			path += ".png";
		}
		string file = Application.streamingAssetsPath + "/" + path;
		UnityEngine.Object result = null;
		if (File.Exists(file))
		{
			Texture2D tex = new Texture2D(2, 2);
			tex.LoadImage(File.ReadAllBytes(file));
			tex.name = Path.GetFileNameWithoutExtension(file);
			result = tex;
			if (typeof(T) == typeof(Sprite))
			{
				result = Sprite.Create(tex, new Rect(0, 0, tex.width, tex.height), new Vector2(0.5f, 0.5f));
				result.name = tex.name;
			}
		}
		cb(result);
	}
}
