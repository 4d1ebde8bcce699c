using UnityEngine;

/// <summary>
/// Holds no behaviour; it can be used as a marker for a cover canvas.
/// </summary>
public class AdsCoverCanvas : MonoBehaviour
{

	// Use this for initialization
	void Start ()
	{
		
	}
	
	// Update is called once per frame
	void Update ()
	{
	
	}
}
