/*
 * Script action that runs the fade screen's FadeOutDark. With wait set, it yields frames until the
 * fade reports completion; otherwise it returns at once. Restore skips it.
 */
using UnityEngine;
using System.Collections;

namespace VNEActions
{
	public class FadeOutDark : IAction {

		private float _duration;
		private bool _wait;

		public FadeOutDark(float duration, bool wait = true) {
			_duration = duration;
			_wait = wait;
		}

		public IEnumerator PerformeAction (GameManager gm, bool restoring = false)
		{
			if (! restoring) {
				if (_wait) {
					bool done = false;
					gm.fadeScreen.FadeOutDark(_duration, delegate {
						done = true;
					});
					// Polled each frame; a fade that never calls back leaves this action running.
					while (!done) {
						yield return null;
					}
				} else {
					gm.fadeScreen.FadeOutDark(_duration, null);
				}
			}
		}
	}
}
