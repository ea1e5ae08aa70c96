/*
 * Fades this screen's CanvasGroup in or out over one second of scaled time, using a sine ease-in.
 * TransitionStatus reports progress: FadingIn then Visible, or FadingOut then Hidden. Callers can
 * poll it to know when a transition has finished.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class VisualNovelScreen : MonoBehaviour, IScreenTransition
{
    ScreenTransitionStatus _transitionStatus;
    CanvasGroup _canvasGroup;

    void Awake()
    {
        _canvasGroup = GetComponent<CanvasGroup>();
    }

    void Update()
    {
 
    }

    public ScreenTransitionStatus TransitionStatus
    {
        get { return _transitionStatus; }
        private set { _transitionStatus = value; }
    }

    /// <summary>
    /// Each call starts again from alpha 0, or from 1 in Hide, and stops the fade in progress.
    /// </summary>
    public void Show()
    {
        StopAllCoroutines();
        _canvasGroup.alpha = 0;
        StartCoroutine(FadeInAnimation());
    }
    public void Hide()
    {
        StopAllCoroutines();
        _canvasGroup.alpha = 1;
        StartCoroutine(FadeOutAnimation());
    }

    IEnumerator FadeInAnimation()
    {
        float elapsedTime = 0;
        float duration = 1f;

        TransitionStatus = ScreenTransitionStatus.FadingIn;

        while (elapsedTime < duration)
        {
            yield return null;
            elapsedTime += Time.deltaTime;

            _canvasGroup.alpha = Easing.SineEaseIn(elapsedTime, 0f, 1f, duration);
        }

        // The last frame's elapsed time can pass the duration, so alpha and status are set to
        // their exact end values here.
        _canvasGroup.alpha = 1;
        TransitionStatus = ScreenTransitionStatus.Visible;
    }

    IEnumerator FadeOutAnimation()
    {
        float elapsedTime = 0;
        float duration = 1f;

        TransitionStatus = ScreenTransitionStatus.FadingOut;

        while (elapsedTime < duration)
        {
            yield return null;
            elapsedTime += Time.deltaTime;
            // The fade-out reuses the ease-in curve in reverse: alpha is 1 minus the eased value.
            _canvasGroup.alpha = 1f - Easing.SineEaseIn(elapsedTime, 0f, 1f, duration);
        }

        _canvasGroup.alpha = 0;
        TransitionStatus = ScreenTransitionStatus.Hidden;
    }
}
