/*
 * Contract for screen transitions that fade in and out and report progress as a
 * ScreenTransitionStatus.
 */
using UnityEngine;

public interface IScreenTransition
{
    ScreenTransitionStatus TransitionStatus { get; }
    void Show();
    void Hide();
}

public enum ScreenTransitionStatus
{
    Hidden,
    FadingIn,
    FadingOut,
    Visible
}
