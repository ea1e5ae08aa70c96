/*
 * Script action that passes a song name and fade duration to the audio controller. On restore the
 * fade is dropped, so the song starts at once at the settings volume.
 */
using UnityEngine;
using System.Collections;

namespace VNEActions
{

	public class PlayMusic : IAction {

		private string _song;
		private float _duration;

		public PlayMusic(string song = null, float duration = 0) {
			_song = song;
			_duration = duration;
		}

		public IEnumerator PerformeAction (GameManager gm, bool restoring = false)
		{
			if (restoring) {
				gm.audioController.PlayMusic (_song, 0);
			} else {
				gm.audioController.PlayMusic (_song, _duration);
			}

			yield break;
		}
	}
}
