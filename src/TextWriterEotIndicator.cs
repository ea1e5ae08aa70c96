/*
 * End-of-text marker that spins at 100 degrees per second for as long as it is enabled. Show and
 * Hide each stop the running fade before starting their own, so the latest call wins and continues
 * from the current alpha. Fading in adds 2 alpha per second, about half a second from empty.
 * Fading out removes 1.5 per second, about two thirds of a second. Start makes the marker fully
 * transparent.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;

public class TextWriterEotIndicator : MonoBehaviour
{
    Image image;

    void Start()
    {
        image = gameObject.GetComponent<Image>();

        image.color = new Color(1f, 1f, 1f, 0f);
    }
    void Update()
    {
        gameObject.transform.Rotate(0, 0, -100 * Time.deltaTime);
    }

    public void Show()
    {
        StopAllCoroutines();
        StartCoroutine(FadeIn());
    }

    public void Hide()
    {
        StopAllCoroutines();
        StartCoroutine(FadeOut());
    }

    IEnumerator FadeIn()
    {
        // If Show or Hide runs before Start has cached the Image, the fade is skipped entirely.
        if (image != null)
            while (image.color.a < 1f)
            {
                image.color = new Color(image.color.r, image.color.g, image.color.b, image.color.a + 2 * Time.deltaTime);
                yield return null;
            }
    }
    IEnumerator FadeOut()
    {
        if (image != null)
            while (image.color.a > 0f)
            {
                image.color = new Color(image.color.r, image.color.g, image.color.b, image.color.a - 1.5f * Time.deltaTime);
                yield return null;
            }
    }
}
