/*
 * Plays the end of the story through the player and checks, by printed time stamps, when the outro
 * camera, the fades and the three credit pages come and when the game quits. PlayFromTheLastLine
 * sets up each ending, When reads the times, and one test runs the Exit action alone.
 */
using System;
using System.Globalization;
using UnityEngine;
using Xunit;

public class EndingTests : PlayerTest
{
    /// <summary>Continues from the last line of the script and moves on past it, into the outro.</summary>
    string PlayFromTheLastLine()
    {
        Launch();
        GameProgress.Save(Array.FindLastIndex(Game.actions, a => a is VNEActions.WriteText));
        Launch();
        Assert.Contains("text: [Me] Line 318. ▼", Take("wait 4", "click Continue", "wait 8"));
        return Take("enter", "wait 8");
    }

    /// <summary>The time printed with the first line like this one after the given time.</summary>
    static float When(string output, string line, float after = 0)
    {
        // Reads the first eight characters of a printed line as its time; taking the first match
        // later than after lets a caller skip earlier matches, as the fade checks do with the
        // camera time.
        foreach (var printed in output.Split('\n'))
            if (printed.Contains(line) && float.Parse(printed.Substring(0, 8), CultureInfo.InvariantCulture) > after)
                return float.Parse(printed.Substring(0, 8), CultureInfo.InvariantCulture);
        throw new Xunit.Sdk.XunitException("missing: " + line + " after " + after + "\n" + output);
    }

    [Fact]
    public void TheOutroTurnsToTheOutroCameraFadesInFromLightThenToDark()
    {
        var output = PlayFromTheLastLine();
        output += Take("esc", "wait 25");

        Assert.DoesNotContain("pause screen: Resume", output);
        Assert.Contains("particles: partSniegNadLasem, partOgien, outroSnow", output);
        Assert.False(Game.cameraController.GetComponent<Camera>().enabled);
        Assert.True(GameObject.Find("OutroCamera").GetComponent<Animator>().enabled);
        float start = When(output, "camera: OutroCamera");
        Assert.Equal(start, When(output, "fade: white"), 0.1);
        Assert.Equal(start + 4, When(output, "fade: clear", start), 0.1);
        Assert.Equal(start + 20 + 5, When(output, "fade: black", start), 0.1);
    }

    [Fact]
    public void TheCreditsShowThreePagesInTurnThenTheGameQuits()
    {
        PlayFromTheLastLine();
        var output = Take("wait 28");
        Assert.Equal(When(output, "fade: black") + 2, When(output, "credits: page 1"), 0.1);

        // The click is timed by unscaled time: the credits hide 1 s later and page 2 shows 2 s
        // after that.
        float clicked = Time.unscaledTime;
        output = Take("click", "wait 3");
        float hidden = When(output, "credits: hidden");
        Assert.Equal(clicked + 1, hidden, 0.1);
        Assert.Equal(hidden + 2, When(output, "credits: page 2"), 0.1);

        output = Take("wait 12");
        float page3 = When(output, "credits: page 3");
        // 15 s after the hide: 2 s to page 2, 10 s of it, then the same 1 s hide and 2 s gap.
        Assert.Equal(hidden + 2 + 10 + 1 + 2, page3, 0.1);
        Assert.DoesNotContain("the game quit", output);
        Assert.Contains("the game quit", Take("enter", "wait 2"));
    }

    [Fact]
    public void TheExitActionQuits()
    {
        Launch();
        Game.StartCoroutine(new VNEActions.Exit().PerformeAction(Game));

        Assert.Contains("the game quit", Take("wait 0"));
    }
}
