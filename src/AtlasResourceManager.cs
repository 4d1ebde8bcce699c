/*
 * Caches sprite atlas assets per type key. getAtlasResource returns the cached assets or loads
 * them from Resources through ResourcesLoader. unloadAtlasResources releases them with
 * Resources.UnloadAsset and drops the cache entry. The shared Instance holds one dictionary, so a
 * type stays cached from its first load until it is unloaded.
 */
using System;
using System.Collections.Generic;
using System.Text;
using UnityEngine;

public class AtlasResourceManager
{
	public AtlasResourceManager()
	{
	}

	/// <summary>
	/// The first call for a type returns the loader's array as it is. Later calls return a fresh
	/// copy of the cached list, which keeps only the non-null entries.
	/// </summary>
	public UnityEngine.Object[] getAtlasResource(string mType)
	{
		UnityEngine.Object[] assets = new UnityEngine.Object[0];
		if (this._objData.ContainsKey(mType))
		{
			assets = this._objData[mType].ToArray();
		}
		else
		{
			assets = this.loadAtlasResource(mType);
		}
		return assets;
	}

	private UnityEngine.Object[] loadAtlasResource(string mType)
	{
		// The load path is projectPrivateSymbol + "/Icon" + mType + "/Atlas", so mType "Hair"
		// gives <symbol>/IconHair/Atlas.
		StringBuilder stringBuilder = new StringBuilder();
		stringBuilder.Append(GameData.Instance.projectPrivateSymbol);
		stringBuilder.Append("/Icon");
		stringBuilder.Append(mType);
		stringBuilder.Append("/Atlas");
		UnityEngine.Object[] assets = ResourcesLoader.loadAllResource(stringBuilder.ToString());
		// An empty load still creates an empty list. Later calls then return nothing without
		// trying to load again until the type is unloaded.
		if (!this._objData.ContainsKey(mType))
		{
			this._objData.Add(mType, new List<UnityEngine.Object>());
		}
		for (int i = 0; i < assets.Length; i++)
		{
			if (assets[i] != null)
			{
				this._objData[mType].Add(assets[i]);
			}
		}
		return assets;
	}

	/// <summary>
	/// Returns false when the type was never loaded or was already unloaded. Otherwise it unloads
	/// every cached asset and forgets the type, so the next getAtlasResource loads from Resources
	/// again.
	/// </summary>
	public bool unloadAtlasResources(string mType)
	{
		StringBuilder stringBuilder = new StringBuilder();
		stringBuilder.Append(GameData.Instance.projectPrivateSymbol);
		stringBuilder.Append("Icon");
		stringBuilder.Append(mType);
		stringBuilder.Append("/Atlas");
		if (!this._objData.ContainsKey(mType))
		{
			Debug.Log("Atlas no need to unload");
			return false;
		}
		for (int i = 0; i < this._objData[mType].Count; i++)
		{
			if (this._objData[mType][i] != null)
			{
				Resources.UnloadAsset(this._objData[mType][i]);
			}
		}
		this._objData.Remove(mType);
		return true;
	}

	public static readonly AtlasResourceManager Instance = new AtlasResourceManager();

	private Dictionary<string, List<UnityEngine.Object>> _objData = new Dictionary<string, List<UnityEngine.Object>>();
}
