/*
 * Script action that sends text and actor to the text writer. When waiting, it holds the script
 * until the text is fully written and the player then confirms with Enter, keypad Enter or a left
 * click.
 */
using UnityEngine;
using System.Collections;

namespace VNEActions
{
	public class WriteText : IAction {

		private string _text;
		private Actor _actor;
		private bool _wait;
		

		public WriteText(string text, Actor actor = Actor.None, bool wait = true) {
			_actor = actor;
			_text = text;
			_wait = wait;
		}

		public IEnumerator PerformeAction (GameManager gm, bool restoring = false)
		{
			gm.textWriter.Write(_text, _actor);

			if (restoring) {
				// On restore the text appears complete at once and no input is awaited.
				gm.textWriter.SkipToEnd();
			} else if (_wait) {
				while (gm.textWriter.Status != TextWriterStatus.Done) {
					yield return null;
					// Input is read only while the game manager reports running, so presses at
					// other times neither skip nor advance.
					if (gm.IsRunning) {
						if (gm.textWriter.Status == TextWriterStatus.Writing) {
							if (Input.GetKeyDown(KeyCode.Return) || Input.GetKeyDown(KeyCode.KeypadEnter) || Input.GetKeyDown(KeyCode.Mouse0)) {
								gm.textWriter.SkipToEnd ();
							}
						}
					}

				}
				// The key check comes after the yield, so the press that skipped the writing, seen
				// in an earlier frame, cannot also end the action; a fresh press is needed.
				while (gm.textWriter.Status == TextWriterStatus.Done) {
					yield return null;
					if (gm.IsRunning && (Input.GetKeyDown(KeyCode.Return) || Input.GetKeyDown(KeyCode.KeypadEnter) || Input.GetKeyDown(KeyCode.Mouse0))) {
						break;
					}
				}
			}
		}
	}
}
