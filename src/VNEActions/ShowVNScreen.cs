/*
 * Script action that activates the visual novel screen's object before calling Show, then yields
 * each frame until the screen reports Visible.
 */
using UnityEngine;
using System.Collections;

namespace VNEActions
{
	public class ShowVNScreen : IAction {
		
		public ShowVNScreen() {
		}

		public IEnumerator PerformeAction (GameManager gm, bool restoring = false)
		{
			gm.visualNovelScreen.gameObject.SetActive (true);
			gm.visualNovelScreen.Show ();
			while (gm.visualNovelScreen.TransitionStatus != ScreenTransitionStatus.Visible) {
				yield return null;
			}
		}
	}
}
