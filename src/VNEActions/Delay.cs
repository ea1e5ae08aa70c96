/*
 * Script action that waits the given seconds of scaled game time; when the script is restored, it
 * finishes at once.
 */
using UnityEngine;
using System.Collections;


namespace VNEActions
{
	public class Delay : IAction {

		private float _duration;

		public Delay(float duration) {
			_duration = duration;
		}

		public IEnumerator PerformeAction (GameManager gm, bool restoring = false)
		{
			if (! restoring) {
				yield return new WaitForSeconds (_duration);
			}
		}
	}
}
