/*
 * Shows three credit images one after another, then quits the application. ShowCredits makes all
 * three transparent and starts a single coroutine chain. Each step of the chain yields a nested
 * coroutine, so it waits for the step before it. Each image fades in over 2 seconds and stays up
 * until 10 seconds pass or the player clicks or presses Enter. It then fades out over 1 second.
 * All timing uses unscaled time, so the sequence still runs when Time.timeScale is 0.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections;

public class CreditsScreen : MonoBehaviour {

    public Image credits1;
    public Image credits2;
    public Image credits3;

    private Color transparentColor = new Color(1f, 1f, 1f, 0f);
    private Color opaqueColor = new Color(1f, 1f, 1f, 1f);

    public void ShowCredits()
    {
        credits1.color = transparentColor;
        credits2.color = transparentColor;
        credits3.color = transparentColor;

        StartCoroutine(ShowAnimation());
    }

    IEnumerator ShowAnimation()
    {
        yield return StartCoroutine(AnimateOpacity(credits1, transparentColor, opaqueColor, 2));
        yield return StartCoroutine(WaitForKey(10));
        yield return StartCoroutine(AnimateOpacity(credits1, opaqueColor, transparentColor, 1));

        yield return StartCoroutine(AnimateOpacity(credits2, transparentColor, opaqueColor, 2));
        yield return StartCoroutine(WaitForKey(10));
        yield return StartCoroutine(AnimateOpacity(credits2, opaqueColor, transparentColor, 1));

        yield return StartCoroutine(AnimateOpacity(credits3, transparentColor, opaqueColor, 2));
        yield return StartCoroutine(WaitForKey(10));
        yield return StartCoroutine(AnimateOpacity(credits3, opaqueColor, transparentColor, 1));

        Application.Quit();
    }

    IEnumerator AnimateOpacity(Image target, Color from, Color to, float duration)
    {
        float elapsedTime = 0;
        while (elapsedTime < duration)
        {
            yield return null;
            // Time is added only after the first frame, so the ratio can pass 1 on the last frame.
            // For example, duration 2 and elapsed 2.02 give 1.01, which Color.Lerp clamps to 1, so
            // the image ends exactly on the target color.
            elapsedTime = elapsedTime + Time.unscaledDeltaTime;
            target.color = Color.Lerp(from, to, elapsedTime / duration);
        }
    }
    IEnumerator WaitForKey(float duration)
    {
        while (duration > 0)
        {
            // duration is a float passed by value, so counting it down here leaves the caller's
            // argument untouched.
            duration -= Time.unscaledDeltaTime;
            if (Input.GetKeyDown(KeyCode.Mouse0) ||
            Input.GetKeyDown(KeyCode.Return) ||
            Input.GetKeyDown(KeyCode.KeypadEnter))
            {
                break;
            }
            yield return null;
        }
    }
}
