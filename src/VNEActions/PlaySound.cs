/*
 * Script action that plays a named sound through the audio controller, optionally looping and
 * fading in over the duration.
 */
using UnityEngine;
using System.Collections;

namespace VNEActions
{
	public class PlaySound : IAction {

		private string _sound;
		private bool _loop;
		private float _duration;

		public PlaySound(string sound, bool loop = false, float duration = 0) {
			_sound = sound;
			_duration = duration;
			_loop = loop;
		}

		public IEnumerator PerformeAction (GameManager gm, bool restoring = false)
		{
			if (restoring) {
				// On restore, one-shot sounds are skipped, and a looping sound restarts without a
				// fade; only sounds that keep playing are brought back.
				if (_loop) {
					gm.audioController.PlaySound (_sound, _loop, 0);
				}
			} else {
				gm.audioController.PlaySound (_sound, _loop, _duration);
			}

			yield break;
		}
	}
}
