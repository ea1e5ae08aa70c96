/*
 * Script action that sets a sprite renderer's color, either at once or blended linearly from its
 * current color over the duration in scaled time. Restoring does not skip the blend.
 */
using UnityEngine;
using System.Collections;

namespace VNEActions
{
	public class SetSpriteColor : IAction {

		private SpriteRenderer _renderer;
		private Color _color;
		private float _duration;

		public SetSpriteColor(SpriteRenderer renderer, Color color, float duration = 0) {
			_color = color;
			_duration = duration;
			_renderer = renderer;
		}

		public IEnumerator PerformeAction (GameManager gm, bool restoring = false)
		{
			if (_duration > 0) {
				float elapsedTime = 0;
				var startColor = _renderer.color;
				while (elapsedTime < _duration) {
					elapsedTime += Time.deltaTime;
					// Example: duration 1, from white to black; at 0.25 s the color is 75% white.
					// Color.Lerp clamps at the target.
					_renderer.color = Color.Lerp (startColor, _color, elapsedTime / _duration);
					yield return null;
				}
			}
			// Also the only step when the duration is zero or less.
			_renderer.color = _color;
		}
	}
}
