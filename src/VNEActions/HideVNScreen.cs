/*
 * Script action that asks the visual novel screen to hide, waits frame by frame until it reports
 * Hidden, and only then deactivates its object.
 */
using UnityEngine;
using System.Collections;

namespace VNEActions
{
	public class HideVNScreen : IAction {
		
		public HideVNScreen() {
		}

		public IEnumerator PerformeAction (GameManager gm, bool restoring = false)
		{
			gm.visualNovelScreen.Hide ();
			while (gm.visualNovelScreen.TransitionStatus != ScreenTransitionStatus.Hidden) {
				yield return null;
			}

			gm.visualNovelScreen.gameObject.SetActive (false);
		}
	}
}
