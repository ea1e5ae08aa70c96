/*
 * Two IAction steps. ActivateParticle activates a particle system's GameObject and plays it unless
 * state is being restored. ClearText clears the GameManager's text writer. Both PerformeAction
 * methods finish on their first step with yield break, so a caller running them completes at once.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

namespace VNEActions
{
    #region ActivateParticle
    public class ActivateParticle : IAction
    {
        private ParticleSystem _particle;

        public ActivateParticle(ParticleSystem particle)
        {
            _particle = particle;
        }

        public IEnumerator PerformeAction(GameManager gm, bool restoring = false)
        {
            _particle.gameObject.SetActive(true);
            // When restoring, the object is made active but Play is not called.
            if (!restoring)
                _particle.Play();
            yield break;
        }
    }
    #endregion

    #region ClearText
    public class ClearText : IAction
    {
        public ClearText()
        {
        }

        public IEnumerator PerformeAction(GameManager gm, bool restoring = false)
        {
            gm.textWriter.Clear();
            yield break;
        }
    }
    #endregion

}
