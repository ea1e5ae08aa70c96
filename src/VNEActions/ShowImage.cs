/*
 * Script action that activates a named image from the game manager's image table and raises its
 * alpha from 0 to 1 over the duration, on scaled frame time. The fade also runs during restore.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections;

namespace VNEActions
{
	public class ShowImage : IAction {

		private string _name;
		private float _duration;

		public ShowImage(string name, float duration = 0.2f) {
			_duration = duration;
			_name = name;
		}

		public IEnumerator PerformeAction (GameManager gm, bool restoring = false)
		{
			var image = gm.vnImages [_name];
			var imageColor = image.color;
			image.gameObject.SetActive (true);

			float elapsedTime = 0;

			while (elapsedTime < _duration) {
				elapsedTime += Time.deltaTime;

				imageColor.a = Easing.Linear (elapsedTime, 0, 1, _duration);
				image.color = imageColor;

				yield return null;
			}

			// Alpha is pinned to 1 after the loop; with a duration of zero or less the loop is
			// skipped and the image appears fully at once.
			imageColor.a = 1;
			image.color = imageColor;
		}
	}

}
