using System;

/// <summary>
/// Easing equations in time, begin, change and duration. They are not clamped, so a time past the
/// duration gives a value past begin + change.
/// </summary>
public static class Easing
{
    public static float Linear(float t, float b, float c, float d)
    {
        return c * t / d + b;
    }

    public static float SineEaseIn(float t, float b, float c, float d)
    {
        return (float)(-c * Math.Cos(t / d * (Math.PI / 2)) + c + b);
    }
}
