/*
 * Script action that stops the looping sound through the audio controller, fading over the
 * duration, or at once during restore.
 */
using UnityEngine;
using System.Collections;

namespace VNEActions
{
	public class StopSound : IAction {

		private float _duration;

		public StopSound(float duration = 0) {
		
			_duration = duration;
		}

		public IEnumerator PerformeAction (GameManager gm, bool restoring = false)
		{
			if (restoring) {
				gm.audioController.StopLoopingSound(0);
			} else {
				gm.audioController.StopLoopingSound(_duration);
			}

			yield break;
		}
	}
}
