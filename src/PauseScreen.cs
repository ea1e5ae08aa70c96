/*
 * Pause menu that copies the stored music and SFX volumes into its sliders when shown. Show fades
 * the CanvasGroup in over 0.5 seconds and then selects the Resume button. Hide fades it back out
 * over the same time. Button and slider events are forwarded to the Action fields that the owner
 * assigns, and events with no assigned Action are ignored. Both fades use unscaled time, so they
 * run while Time.timeScale is 0.
 */
using UnityEngine;
using UnityEngine.UI;
using System;
using System.Collections;

public class PauseScreen : MonoBehaviour {

    private CanvasGroup canvasGroup;
    public Slider sliderMusicVolume;
    public Slider sliderSfxVolume;
    public Button btnResume;
    
    public Action onResumeClick;
    public Action onExitClick;
    public Action<float> onMusicVolumeChange;
    public Action<float> onSfxVolumeChange;

    void Awake()
    {
        canvasGroup = gameObject.GetComponent<CanvasGroup>();
    }

    void SelectDefaultButton()
    {
        btnResume.Select();
    }

    public void Show(UserSettings settings, Action callback = null)
    {
        sliderMusicVolume.value = settings.MusicVolume;
        sliderSfxVolume.value = settings.SFXVolume;

        StartCoroutine(ShowAnimation(callback));
    }

    public void Hide(Action callback = null)
    {
        // A coroutine cannot start on an inactive object, so Hide does nothing in that case, and
        // the callback is not called either.
        if (gameObject.activeSelf)
        {
            StartCoroutine(HideAnimation(callback));
        }
    }

    public void btnResumeClick()
    {
        if (onResumeClick != null)
            onResumeClick();
    }

    public void btnExitClick()
    {
        if (onExitClick != null)
            onExitClick();
    }

    public void slideMusicVolumeChange(float val)
    {
        if (onMusicVolumeChange != null)
            onMusicVolumeChange(val);
    }

     public void slideSfxVolumeChange(float val)
    {
        if (onSfxVolumeChange != null)
            onSfxVolumeChange(val);
    }

    IEnumerator ShowAnimation(Action callback)
    {
        canvasGroup.alpha = 0;
        float duration = 0.5f;

        float elapsedTime = 0;

        while (duration > elapsedTime)
        {
            yield return null;
            elapsedTime = elapsedTime + Time.unscaledDeltaTime;
            canvasGroup.alpha = Mathf.Lerp(0, 1, elapsedTime / duration);
        }

        // Resume is selected only after the panel is fully visible, which gives keyboard and
        // gamepad navigation a starting point.
        SelectDefaultButton();

        if (callback != null)
            callback();
    }
    /// <summary>
    /// The fade only drives alpha to 0; the GameObject stays active afterwards.
    /// </summary>
    IEnumerator HideAnimation(Action callback)
    {
        float duration = 0.5f;
        float elapsedTime = 0;

        while (duration > elapsedTime)
        {
            yield return null;
            elapsedTime = elapsedTime + Time.unscaledDeltaTime;
            canvasGroup.alpha = Mathf.Lerp(1, 0, elapsedTime / duration);
        }

        if (callback != null)
            callback();
    }
}
