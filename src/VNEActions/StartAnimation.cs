/*
 * Script action that sets the camera animator's integer parameter to the index. With wait set, it
 * yields until the layer-0 state reaches a normalized time of 1.
 */
using UnityEngine;
using System.Collections;

namespace VNEActions
{
	public class StartAnimation : IAction {

		private int _index;
		private bool _wait;

		public StartAnimation(int index, bool wait = true) {
			_index = index;
			_wait = wait;
		}

		public IEnumerator PerformeAction (GameManager gm, bool restoring = false)
		{
			gm.cameraAnimator.SetInteger (gm.cameraAnimationHashId, _index);
			if (_wait) {
				// One frame passes first so the animator can apply the parameter and enter the new
				// state before its progress is read.
				yield return null;
				while (gm.cameraAnimator.GetCurrentAnimatorStateInfo(0).normalizedTime < 1) {
					yield return null;
				}
			}
		}
	}
}
