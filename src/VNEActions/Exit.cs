/*
 * Script action that asks the application to quit, then ends at once.
 */
using UnityEngine;
using System.Collections;

namespace VNEActions
{
	public class Exit : IAction {

		public Exit() {
		}

		public IEnumerator PerformeAction (GameManager gm, bool restoring = false)
		{
			Application.Quit();
			yield break;
		}
	}
}
