/*
 * Script action that swaps a sprite renderer's sprite, then yields one frame, so the caller
 * resumes on the next frame.
 */
using UnityEngine;
using System.Collections;

namespace VNEActions
{
	public class SetSpriteImage : IAction {

		private Sprite _sprite;
		private SpriteRenderer _renderer;

		public SetSpriteImage(SpriteRenderer renderer, Sprite sprite) {
			_renderer = renderer;
			_sprite = sprite;
		}

		public IEnumerator PerformeAction (GameManager gm, bool restoring = false)
		{
			_renderer.sprite = _sprite;
			yield return null;
		}
	}
}
