using Primordial_Bot;
using Primordial_Bot_V1.Checking;
using Xunit;

// Rules the jobs rest on that need no Discord. They share Program's statics and the files beside
// the test assembly, so they stay in one class and never run in parallel with each other.
public class RuleTests
{
    /// <summary>
    /// Program reads Settings.txt and _GlobalStatistics.txt from this directory, so the tests write
    /// their fixtures here.
    /// </summary>
    private static readonly string baseDirectory = AppDomain.CurrentDomain.BaseDirectory;

    [Fact]
    public void DinoType_HerbivoreFragmentsGiveH_EverythingElseC_CaseSensitive()
    {
        Assert.Equal("H", ConversionSystem.DinoType("    \"CharacterClass\": \"AvaJuv\","));
        Assert.Equal("H", ConversionSystem.DinoType("Paraceratherium"));
        Assert.Equal("H", ConversionSystem.DinoType("Oro"));
        Assert.Equal("C", ConversionSystem.DinoType("    \"CharacterClass\": \"AcroJuv\","));
        // An empty class name falls through to carnivore.
        Assert.Equal("C", ConversionSystem.DinoType(""));
        // Matching is case-sensitive: a lower-case "trike" is not counted as a herbivore.
        Assert.Equal("C", ConversionSystem.DinoType("trike"));
    }

    [Fact]
    public async Task ParseSettingsFile_ReadsEveryKeyAsTheTextAfterItsColon()
    {
        string settingsPath = Path.Combine(baseDirectory, "Settings.txt");
        // The shipped settings are saved and then restored in finally, so a failing assertion
        // cannot leave test values for later tests or runs.
        string shipped = File.ReadAllText(settingsPath);
        try
        {
            File.WriteAllLines(settingsPath, new[]
            {
                "botToken:abc.def.ghi",
                "adminRoleName:Head Admin",
                "modRoleName:Mods",
                "carnivoreRoleID:11",
                "herbivoreRoleID:22",
                "botChannelID:33",
                "theIsleDirectory:/srv/isle/Players/",
                "backupLocation:/srv/backup/",
            });

            await new Program().ParseSettingsFile();

            Assert.Equal("Head Admin", Program.adminRole);
            Assert.Equal("Mods", Program.modRole);
            Assert.Equal(11UL, Program.carnivoreRoleID);
            Assert.Equal(22UL, Program.herbivoreRoleID);
            Assert.Equal(33UL, Program.botChannelID);
            // The value is everything after the key's colon; this path contains no second colon.
            Assert.Equal("/srv/isle/Players/", Program.theIsleDirectory);
            Assert.Equal("/srv/backup/", Program.backupLocation);
        }
        finally
        {
            File.WriteAllText(settingsPath, shipped);
        }
    }

    [Fact]
    public void UpdateStatsFile_WritesOneCounterToItsOwnLine()
    {
        string statsPath = Path.Combine(baseDirectory, "_GlobalStatistics.txt");
        // Six distinct values let the assertion show that only one line changed.
        File.WriteAllLines(statsPath, new[] { "1", "2", "3", "4", "5", "6" });
        Program.totalHerbiesSaved = 41;

        Program.UpdateStatsFile("ths");

        Assert.Equal(new[] { "1", "2", "3", "4", "41", "6" }, File.ReadAllLines(statsPath));
    }

    [Fact]
    public void FileID_IsStablePerFile_AndDiffersBetweenFiles()
    {
        string first = Path.GetTempFileName();
        string second = Path.GetTempFileName();
        try
        {
            GetFileID gfid = new GetFileID();
            ulong firstID = gfid.FileID(first);

            // Zero is excluded so that a failed lookup cannot pass the equality checks.
            Assert.NotEqual(0UL, firstID);
            Assert.Equal(firstID, gfid.FileID(first));
            // Two temp files that both exist at the same time must get different IDs. This is what
            // lets a stored slot be recognised as the same dino.
            Assert.NotEqual(firstID, gfid.FileID(second));
        }
        finally
        {
            File.Delete(first);
            File.Delete(second);
        }
    }
}
