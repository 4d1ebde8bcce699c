/*
 * Keeps one loading mask instance in a static field. Show creates it, and Remove destroys it after
 * an optional delay.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections;

public class LoadingMask : MonoBehaviour {
	static LoadingMask _instance;

	public static void Show()
	{

		_instance = Instantiate (Resources.Load<LoadingMask>(GameData.Instance.projectPrivateSymbol+"/LoadingMask"));
	}

	public static void Remove(float delay=0)
	{
		if (_instance) {
			_instance.StartCoroutine (_instance.Dispose (delay));
		}
	}

	IEnumerator Dispose(float delay)
	{

		yield return new WaitForSeconds (delay);

		Destroy (gameObject);

		// Clears the field only if no newer mask was shown in the meantime.
		if (_instance == this) _instance = null;
	}

}
