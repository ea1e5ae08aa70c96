/*
 * Title menu with Start, Continue and Exit buttons whose clicks reach the assigned Actions only
 * while input is enabled. Show resets the panel to transparent, enlarges the logo to 1.2, restores
 * the button colors, and enables input. It then eases the panel in over 1 second while shrinking
 * the logo to normal size. Hide disables input and fades the panel and buttons while shrinking the
 * logo toward zero. Each animation calls its optional callback at the end.
 */
using UnityEngine;
using System;
using System.Collections;
using UnityEngine.UI;

public class TitleScreen : MonoBehaviour {
    public GameObject panel;
    public GameObject logo;
    public GameObject btnStart;
    public GameObject btnContinue;
    public GameObject btnExit;
    
    public Action onStartClick;
    public Action onContinueClick;
    public Action onExitClick;

    private RectTransform _rectLogo;
    private CanvasGroup _canvasGroup;
    bool _enabled;

    void Awake()
    {
        _rectLogo = logo.GetComponent<RectTransform>();
        _canvasGroup = panel.GetComponent<CanvasGroup>();

        // Selecting Start gives keyboard and gamepad navigation a starting point.
        btnStart.GetComponent<Button>().Select();
    }

    public void btnStartClick()
    {
        if (onStartClick != null && _enabled)
            onStartClick();
    }


    public void btnContinueClick()
    {
        if (onContinueClick != null && _enabled)
            onContinueClick();
    }

    public void btnExitClick()
    {
        if (onExitClick != null && _enabled)
            onExitClick();
    }

    public void Hide(Action callback = null)
    {
        StartCoroutine(HideAnimation(callback));
    }
    public void Show(Action callback = null)
    {
        _canvasGroup.alpha = 0;
        _rectLogo.localScale = new Vector3(1.2f, 1.2f, 1.2f);
        // The hide animation faded the buttons out, so they are shown again.
        foreach (GameObject button in new GameObject[] { btnStart, btnContinue, btnExit })
            button.GetComponent<Image>().color = Color.white;

        _enabled = true;

        StartCoroutine(ShowAnimation(callback));
    }


    IEnumerator ShowAnimation(Action callback)
    {
        // One frame passes before the start scale is read and the fade begins.
        yield return null;

        float elapsedTime = 0;
        float duration = 1f;

        Vector3 startScale = _rectLogo.localScale;

        // The loop is driven by alpha rather than by elapsed time. Afterwards, alpha and scale are
        // set to their exact final values.
        while (_canvasGroup.alpha < 1f)
        {
            yield return null;
            
            elapsedTime = elapsedTime + Time.deltaTime;
            float elapsedRatio = Easing.SineEaseIn(elapsedTime, 0f, 1f, duration);

            _canvasGroup.alpha = elapsedRatio;
            _rectLogo.localScale = Vector3.Lerp(startScale, Vector3.one, elapsedRatio);
        }

        _canvasGroup.alpha = 1;
        _rectLogo.localScale = Vector3.one;

        if (callback != null)
            callback();
    }
    IEnumerator HideAnimation(Action callback)
    {
        Image[] buttonsImages = new Image[] {
            btnStart.GetComponent<Image>(),
            btnContinue.GetComponent<Image>(),
            btnExit.GetComponent<Image>()
        };

        yield return null;

        float elapsedTime = 0;
        // The duration is 10 seconds, but alpha falls by twice the eased value and button alpha by
        // 50 times it. Starting from alpha 1, the buttons reach zero at an eased value of 0.02,
        // and the panel at 0.5, which ends the loop. At that point the logo has shrunk only
        // halfway, and the lines after the loop snap it to zero.
        float duration = 10f;

        Vector3 startScale = _rectLogo.localScale;
        float startOpacity = _canvasGroup.alpha;

        // From here on, clicks during the fade are ignored.
        _enabled = false;

        while (_canvasGroup.alpha > 0)
        {
            yield return null;
            elapsedTime = elapsedTime + Time.deltaTime;

            float val = Easing.SineEaseIn(elapsedTime, 0f, 1f, duration);

            _canvasGroup.alpha = startOpacity - val * 2;
            _rectLogo.localScale = Vector3.Lerp(startScale, Vector3.zero, val);

            foreach (Image btnImage in buttonsImages)
            {
                btnImage.color = new Color(1, 1, 1, 1f - val * 50);
            }
        }

        _canvasGroup.alpha = 0;
        _rectLogo.localScale = Vector3.zero;

        if (callback != null)
            callback();
    }
    
}
