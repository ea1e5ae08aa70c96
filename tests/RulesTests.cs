/*
 * Checks three pieces of the game without a scene: the progress file's format, the fallback and
 * round trip of the volume settings, and how TextRepository numbers its lines and runs out.
 */
using System.IO;
using Xunit;

public class RulesTests : PlayerTest
{
    [Fact]
    public void GameProgressSavesTheIndexTimes17AndContinuesOnlyFromAMultipleOf17()
    {
        var file = DataPath + GameProgress.fileNme;
        Assert.False(GameProgress.CanContinue());

        GameProgress.Save(3);
        // The file holds 3 × 17 = 51 as plain text, and Load divides it back to 3.
        Assert.Equal("51", File.ReadAllText(file));
        Assert.True(GameProgress.CanContinue());
        Assert.Equal(3, GameProgress.Load());

        File.WriteAllText(file, "52");
        Assert.False(GameProgress.CanContinue());
        File.WriteAllText(file, "");
        Assert.False(GameProgress.CanContinue());
        File.WriteAllText(file, "abc");
        Assert.False(GameProgress.CanContinue());
    }

    [Fact]
    public void UserSettingsFallBackToHalfVolumesAndReadBackWhatWasSaved()
    {
        var loaded = UserSettings.Load();
        Assert.Equal((0.5f, 0.5f), (loaded.MusicVolume, loaded.SFXVolume));

        // One unreadable line makes Load fall back for both volumes, even the valid 0.2.
        File.WriteAllText(DataPath + UserSettings.fileNme, "0.2\nloud\n");
        loaded = UserSettings.Load();
        Assert.Equal((0.5f, 0.5f), (loaded.MusicVolume, loaded.SFXVolume));

        new UserSettings { MusicVolume = 0.25f, SFXVolume = 0.75f }.Save();
        loaded = UserSettings.Load();
        Assert.Equal((0.25f, 0.75f), (loaded.MusicVolume, loaded.SFXVolume));
    }

    [Fact]
    public void TextRepositoryCountsOnlyNonBlankLines()
    {
        var repository = new TextRepository("first\n\nsecond\nthird\n");

        // Indexes count from 0 over non-blank lines only, so index 1 skips the empty line to
        // second.
        Assert.Equal("second", repository.GetLine(1));
        Assert.Equal("TRANSLATION ERROR", repository.GetLine(3));
        Assert.Equal(new[] { "first", "second", "third", "END", "END" },
            new[] { repository.GetNext(), repository.GetNext(), repository.GetNext(), repository.GetNext(), repository.GetNext() });
    }
}
