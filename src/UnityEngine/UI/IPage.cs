/*
 * A page view that reports whether it loops and shows a page by index.
 */
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;

namespace UnityEngine.UI{
	public interface IPage{

		bool PageIsLoop ();

		void ShowPage (int index);
	}
}
