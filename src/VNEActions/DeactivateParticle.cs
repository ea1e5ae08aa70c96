/*
 * Script action that hides a particle system's object, pauses the system and finishes in the same
 * frame, whether restoring or not.
 */
using UnityEngine;
using System.Collections;

namespace VNEActions
{
	public class DeactivateParticle : IAction {

		private ParticleSystem _particle;

		public DeactivateParticle(
			ParticleSystem particle
		) {
			_particle = particle;
		}

		public IEnumerator PerformeAction (GameManager gm, bool restoring = false)
		{
			_particle.gameObject.SetActive(false);
			_particle.Pause();
			yield break;
		}
	}
}
