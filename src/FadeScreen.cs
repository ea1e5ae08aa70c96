/*
 * Fades a full-screen black or white overlay. The FadeIn methods go from the solid color to
 * transparent, and the FadeOut methods go from transparent to the solid color. Each public method
 * stops any fade in progress, activates only the overlay of the chosen color, and starts Fade.
 * Fade sets IsAnimating for its whole run and calls the optional callback when it finishes. Awake
 * must run before any fade, because it caches both Image components.
 */
using UnityEngine;
using UnityEngine.UI;
using System;
using System.Collections;

public class FadeScreen : MonoBehaviour {
    public GameObject WhiteObject;
    public GameObject BlackObject;

    bool _animating = false;
    public bool IsAnimating { get { return _animating; } }

    Image _whiteImage;
    Image _blackImage;

    void Awake()
    {
        _whiteImage = WhiteObject.GetComponent<Image>();
        _blackImage = BlackObject.GetComponent<Image>();
    }

    public void FadeInDark(float duration, Action callback = null)
    {
        // A fade stopped here never reaches its callback. IsAnimating stays true because the new
        // fade sets it again at once.
        StopAllCoroutines();

        WhiteObject.SetActive(false);
        BlackObject.SetActive(true);

        Color startColor = new Color(0f, 0f, 0f, 0f);
        StartCoroutine(Fade(_blackImage, Color.black, startColor, duration, callback));
    }

    public void FadeInLight(float duration, Action callback = null)
    {
        StopAllCoroutines();

        WhiteObject.SetActive(true);
        BlackObject.SetActive(false);

        Color startColor = new Color(1f, 1f, 1f, 0f);
        StartCoroutine(Fade(_whiteImage, Color.white, startColor, duration, callback));
    }

    public void FadeOutDark(float duration, Action callback = null)
    {
        StopAllCoroutines();

        WhiteObject.SetActive(false);
        BlackObject.SetActive(true);

        Color endColor = new Color(0f, 0f, 0f, 0f);
        StartCoroutine(Fade(_blackImage, endColor, Color.black, duration, callback));
    }

    public void FadeOutLight(float duration, Action callback = null)
    {
        StopAllCoroutines();

        WhiteObject.SetActive(true);
        BlackObject.SetActive(false);

        Color endColor = new Color(1f, 1f, 1f, 0f);
        StartCoroutine(Fade(_whiteImage, endColor, Color.white, duration, callback));
    }

    IEnumerator Fade(Image image, Color startColor, Color endColor, float duration, Action callback)
    {
        float timeLeft = duration;
        image.color = startColor; 
        _animating = true;

        // The loop exits only on an exact color match. Once timeLeft reaches or passes 0, the
        // ratio is at least 1, and Color.Lerp clamps it, so the final frame lands exactly on
        // endColor.
        while (image.color != endColor)
        {
            yield return null;
            // Uses scaled Time.deltaTime, so the fade does not advance while Time.timeScale is 0.
            timeLeft -= Time.deltaTime;
            image.color = Color.Lerp(startColor, endColor, (duration - timeLeft) / duration);
        }

        _animating = false;

        if (callback != null)
            callback();
    }
}
