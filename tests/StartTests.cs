/*
 * Runs the player from launch through the title screen and the script, and tests the text writer,
 * screens, audio fades and scene props through the game's objects. Most tests feed input lines and
 * check the printed output; others press keys or call game methods and step time with Scene.Run.
 */
using System.Linq;
using System.Reflection;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class StartTests : PlayerTest
{
    [Fact]
    public void LaunchFadesInFromBlackWithTheTitleMusicThenShowsTheTitleScreen()
    {
        Launch();
        var output = Take("wait 4");

        // The fade and the hidden title screen come on the first frame, the music rises from 0.0,
        // and the trailing newline makes Exit the last button, with no Continue.
        InOrder(output, "0.02s fade: black", "0.02s title screen: hidden", "music: AngelicHalo (loop), volume 0.0",
            "music: AngelicHalo (loop), volume 0.1", "3.00s fade: clear", "title screen: Start, Exit\n");
    }

    [Fact]
    public void StartRunsTheScriptAndEnterCompletesThenMovesOnTheText()
    {
        Launch();
        Take("wait 4");
        InOrder(Take("enter", "wait 2"), "camera: main, stage 1", "story screen: shown", "text: Line 1. ▼");

        Engine.Press(KeyCode.Return);
        Scene.Run(0.1f, Output);
        Assert.Equal(TextWriterStatus.Writing, Game.textWriter.Status);
        Engine.Press(KeyCode.Return);
        Scene.Run(0.05f, Output);
        Assert.Equal(TextWriterStatus.Done, Game.textWriter.Status);
        Assert.Contains("text: Line 2. ▼", Output.ToString());
    }

    [Fact]
    public void TheWholeScriptPlaysThroughWithItsPicturesSoundsParticlesCameraAndGirl()
    {
        Launch();
        var output = Take("wait 4", "click Start", "wait 3");
        // Each Enter completes or moves on the text; the loop ends only once the outro quits the
        // game.
        while (!Engine.HasQuit)
            output += Take("enter");

        InOrder(output, "text: Line 3. ▼", "sound: door, volume 0.5", "pictures: 24", "camera: main, stage 5",
            "pictures: none", "music: Warmth (loop)", "text: [Katy] ", "text: [Me] ", "sound: radio (loop)",
            "particles: partOgien, snowOverStreet\n", "camera: main, stage 101",
            "particles: partOgien, snowOverStreet, fireOnStreet", "girl: dziewczynka2, tint 1.0 0.9 0.5",
            "particles: partSniegNadLasem, partOgien\n", "music: Snowfall (loop)", "text: [Me] Line 318. ▼",
            "story screen: hidden", "camera: main, stage 13", "particles: partSniegNadLasem, partOgien, outroSnow",
            "the game quit");
        // Reads each WriteText's private _text by reflection to check every script line was
        // printed in full with its end marker.
        var line = typeof(VNEActions.WriteText).GetField("_text", BindingFlags.Instance | BindingFlags.NonPublic);
        foreach (var text in Game.actions.OfType<VNEActions.WriteText>())
            Assert.Contains(line.GetValue(text) + " ▼\n", output);
    }

    [Fact]
    public void TheTextWriterWrapsKernsUsesThePoolAndMarksTheEndOfText()
    {
        Launch();
        Game.visualNovelScreen.gameObject.SetActive(true);
        Scene.Run(0.1f, Output);
        var writer = Game.textWriter;
        var marker = writer.eotIndicator.GetComponent<Image>();

        var text = string.Join(" ", Enumerable.Repeat("word", 40));
        writer.Write(text, Actor.Katy);
        writer.SkipToEnd();
        var line = string.Join(" ", Enumerable.Repeat("word", 18));
        // 40 words wrap as 18, 18 and 4; the lines print joined by slashes after the speaker's
        // name.
        Assert.Contains("text: [Katy] " + line + " / " + line + " / word word word word ▼", Take("wait 0"));
        Assert.True(marker.color.a >= 1);

        writer.Write(text, Actor.None);
        // After 1 s the 40 words are still being written and the end marker stays hidden.
        Scene.Run(1, Output);
        Assert.Equal(TextWriterStatus.Writing, writer.Status);
        Assert.True(marker.color.a <= 0);

        writer.Write("ky ak", Actor.None);
        // Only active images count, so the space in ky ak leaves four letters; k to y sits 2.3
        // closer than the 14 between a and k.
        var letters = writer.transform.GetComponentsInChildren<Image>(false).Select(i => i.transform.position.x).ToArray();
        Assert.Equal(4, letters.Length);
        Assert.Equal(14 - 2.3f, letters[1] - letters[0], 3);
        Assert.Equal(14, letters[3] - letters[2], 3);
        Assert.Equal(350, writer.transform.GetComponentsInChildren<Image>(true).Length);

        // Letters past the pool's 350 are left out.
        writer.Write(string.Join(" ", Enumerable.Repeat("word", 90)), Actor.None);
        writer.SkipToEnd();
        // 90 words have 360 letters; the first 350 are 87 whole words and wo, so the text ends
        // there.
        Assert.Contains(" word wo ▼\n", Take("wait 0"));
    }

    [Fact]
    public void TheTitleScreenHandsOnItsHideCallbackAndShowsItsButtonsAgain()
    {
        Launch();
        Take("wait 4");
        Game.titleScreen.Hide(() => Game.titleScreen.Show());

        InOrder(Take("wait 8"), "title screen: hidden", "title screen: Start, Exit\n");
    }

    [Fact]
    public void TheStoryScreenStopsTheFadeInProgressWhenItIsShownOrHidden()
    {
        Launch();
        var screen = Game.visualNovelScreen;
        screen.gameObject.SetActive(true);
        screen.Show();
        Scene.Run(0.5f, Output);
        screen.Hide();
        Scene.Run(0.7f, Output);

        Assert.Equal(ScreenTransitionStatus.FadingOut, screen.TransitionStatus);
    }

    [Fact]
    public void ANewTrackOrSoundEndsTheFadeOutBeforeIt()
    {
        Launch();
        var audio = Game.audioController;
        // Both fades start before the new track and loop; after 3 s, past both fade lengths, the
        // new ones still play at the 0.5 fallback and nothing prints none.
        audio.StopMusic(3);
        audio.PlaySound("fire", true);
        audio.StopLoopingSound(2);
        Take("wait 0");
        audio.PlayMusic("Story");
        audio.PlaySound("radio", true);
        var output = Take("wait 3");

        InOrder(output, "music: Story (loop), volume 0.5", "sound: radio (loop), volume 0.5");
        Assert.DoesNotContain(": none", output);
    }

    [Fact]
    public void TheClockTicksTheFireFlickersAndTheCameraFacesItsTarget()
    {
        Launch();
        var camera = Game.cameraController;
        camera.CameraTargetTransform.position = new Vector3(10, 0, 0);
        Scene.Run(0.5f, Output);
        float second = Scene.Clock.secondHand.eulerAngles.x, intensity = Scene.Fire.intensity;
        Scene.Run(1, Output);

        // The second hand turns 6 degrees a second, one turn a minute.
        Assert.Equal(second + 6, Scene.Clock.secondHand.eulerAngles.x);
        Assert.NotEqual(intensity, Scene.Fire.intensity);
        Assert.InRange(Scene.Fire.intensity, 0, 0.6f);
        Assert.Equal(90, camera.CameraTransform.eulerAngles.y, 3);
    }
}
