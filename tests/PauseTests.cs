/*
 * Drives the pause screen and the continue path through input lines: Escape pauses and resumes,
 * the sliders set both volumes, PauseExit saves progress and volumes before quitting, and Continue
 * replays the script up to a saved line. Last picks the final printed line of one kind.
 */
using System;
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

public class PauseTests : PlayerTest
{
    void StartNewGame()
    {
        Launch();
        Assert.Contains("text: Line 1. ▼", Take("wait 4", "click Start", "wait 2"));
    }

    [Fact]
    public void EscapePausesTheStoryWithTheSavedVolumesAndResumeGoesOn()
    {
        File.WriteAllLines(DataPath + UserSettings.fileNme, new[] { "0.3", "0.7" });
        StartNewGame();

        Assert.Contains("pause screen: Resume, PauseExit, Music 0.3, Effects 0.7", Take("esc"));
        Assert.Equal(0, Time.timeScale);
        Assert.DoesNotContain("text:", Take("click", "wait 2"));
        Assert.Contains("pause screen: hidden", Take("enter"));
        Assert.Equal(1, Time.timeScale);
        Take("esc");
        Assert.Contains("pause screen: hidden", Take("esc"));
        Assert.Contains("text: Line 2. ▼", Take("enter"));
    }

    [Fact]
    public void TheSlidersSetTheVolumesAtOnce()
    {
        StartNewGame();
        var output = Take("esc", "slide Music 0.2", "slide Effects 0.9");

        Assert.Contains("music: AngelicHalo (loop), volume 0.2", output);
        Assert.Equal(0.9f, Game.audioController.SoundEffectSource.volume);
        Assert.Equal((0.2f, 0.9f), (Game.userSettings.MusicVolume, Game.userSettings.SFXVolume));
    }

    [Fact]
    public void ExitOnThePauseScreenSavesTheLastFinishedLineAndTheVolumesThenQuits()
    {
        StartNewGame();
        var output = Take("enter", "esc", "slide Music 0.2", "click PauseExit");

        Assert.Contains("the game quit", output);
        // Progress is stored as the action index times 17.
        Assert.Equal(Array.FindIndex(Game.actions, a => a is VNEActions.WriteText) * 17,
            int.Parse(File.ReadAllText(DataPath + GameProgress.fileNme)));
        Assert.Equal(new[] { "0.2", "0.5" }, File.ReadAllLines(DataPath + UserSettings.fileNme));
    }

    [Fact]
    public void ContinueReplaysTheScriptBehindTheDarkThenGoesOnLiveAtTheSavedLine()
    {
        // 52 is not a multiple of 17, so the title screen offers no Continue.
        File.WriteAllText(DataPath + GameProgress.fileNme, "52");
        Launch();
        Assert.Contains("title screen: Start, Exit\n", Take("wait 4"));

        // The first line after the tint that follows three lines: the replay writes those in one frame.
        var tint = Array.FindIndex(Game.actions, a => a is VNEActions.SetSpriteColor);
        // Skip(i - 3).Take(4) looks at actions i-3 to i, so i is the fourth of four WriteText
        // actions in a row; First throws if no such run follows the tint.
        var saved = Enumerable.Range(tint, Game.actions.Length - tint)
            .First(i => Game.actions.Skip(i - 3).Take(4).All(a => a is VNEActions.WriteText));
        GameProgress.Save(saved);
        File.WriteAllLines(DataPath + UserSettings.fileNme, new[] { "0.3", "0.7" });
        Launch();
        Assert.Contains("title screen: Start, Continue, Exit", Take("wait 4"));

        var output = Take("click Continue", "wait 6");
        // While the screen is dark the fire loop starts at 0.0 and the music at the saved 0.3; the
        // live line comes after the fade clears.
        InOrder(output, "fade: black", "sound: fire (loop), volume 0.0", "music: Story (loop), volume 0.3", "fade: clear",
            "text: [Katy] Line 236. ▼");
        Assert.Contains("particles: none\n", output);
        Assert.Equal("particles: partSniegNadLasem, partOgien", Last(output, "particles"));
        Assert.Equal("girl: dziewczynka2, tint 1.0 0.9 0.5", Last(output, "girl"));
        Assert.Equal("camera: main, stage 6", Last(output, "camera"));
        Assert.Equal("sound: none", Last(output, "sound"));
        Assert.Equal("music: Story (loop), volume 0.3", Last(output, "music"));
        Assert.Equal((1, 1f, false), (Time.timeScale, AudioListener.volume, AudioListener.pause));

        // An exit before the saved line is moved on from saves that line again.
        Assert.Contains("the game quit", Take("esc", "click PauseExit"));
        Assert.Equal(saved * 17, int.Parse(File.ReadAllText(DataPath + GameProgress.fileNme)));
    }

    static string Last(string output, string what)
    {
        // The space before the kind keeps, for example, camera: from matching inside other text;
        // the result runs to the next newline, which each printed line needs.
        var at = output.LastIndexOf(" " + what + ": ");
        return output.Substring(at + 1, output.IndexOf('\n', at) - at - 1);
    }

    [Fact]
    public void ExitOnTheTitleScreenQuits()
    {
        Launch();
        Assert.Contains("the game quit", Take("wait 4", "click Exit"));
    }
}
