/*
 * Tags a path point with the id that HeadContral orders and matches against.
 */
using UnityEngine;

public class LineContralPos : MonoBehaviour {
	public int contralId;
	void Start () {
		
	}
}
