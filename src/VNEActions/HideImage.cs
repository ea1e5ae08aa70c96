using UnityEngine;
using UnityEngine.UI;
using System.Collections;

namespace VNEActions
{
	public class HideImage : IAction {

		private string _name;
		private float _duration;
		private bool _wait;

		public HideImage(string name, float duration = 0.4f, bool wait = false) {
			_duration = duration;
			_name = name;
			_wait = wait;
		}

		public IEnumerator PerformeAction (GameManager gm, bool restoring = false)
		{
			// When not waiting, flips _wait and reruns itself as a separate coroutine, so the
			// caller returns immediately while the fade continues. The rerun is past this check
			// once started, so the flag is put back for later runs of this instance.
			if (!_wait) {
				_wait = true;
				gm.StartCoroutine (PerformeAction (gm, restoring));
				_wait = false;
				yield break;
			}

			var image = gm.vnImages [_name];
			var imageColor = image.color;
			float elapsedTime = 0;

			while (elapsedTime < _duration) {
				elapsedTime += Time.deltaTime;

				// Alpha falls from 1 toward 0; with 0.4s duration, after 0.1s alpha is about 0.75.
				imageColor.a = 1 - Easing.Linear (elapsedTime, 0, 1, _duration);
				image.color = imageColor;

				yield return null;
			}

			// Forces exact zero alpha, since the loop can stop short or overshoot, then disables
			// the object.
			imageColor.a = 0;
			image.color = imageColor;
			image.gameObject.SetActive (false);
		}
	}

}
