/*
 * A full-screen layer over everything that takes every touch, so nothing underneath can be used
 * while it is shown, e.g. around an interstitial ad.
 */
using UnityEngine;
using UnityEngine.UI;

public static class BlockLayer
{
	private static GameObject s_layer;

	public static void Show()
	{
		if (s_layer) return;

		s_layer = new GameObject("[BlockLayer]");
		s_layer.AddComponent<Canvas>().sortingOrder = short.MaxValue;
		// Invisible, but a raycast target, so it catches the touches.
		s_layer.AddComponent<Image>().color = Color.clear;
		Object.DontDestroyOnLoad(s_layer);
	}

	/// <summary>
	/// delay is in seconds; does nothing when no layer is shown.
	/// </summary>
	public static void Remove(float delay)
	{
		if (s_layer)
		{
			Object.Destroy(s_layer, delay);
			s_layer = null;
		}
	}
}
