/*
 * Script action that stops the music through the audio controller, fading over the set duration,
 * or at once when the script is restored.
 */
using UnityEngine;
using System.Collections;

namespace VNEActions
{
	public class StopMusic : IAction {

		private float _duration;

		public StopMusic(float duration = 0) {
			_duration = duration;
		}

		public IEnumerator PerformeAction (GameManager gm, bool restoring = false)
		{
			if (restoring) {
				gm.audioController.StopMusic (0);
			} else {
				gm.audioController.StopMusic (_duration);
			}

			yield break;
		}
	}
}
