using DiscordStandIn;
using Xunit;

public class InjectJobTests
{
    /// <summary>
    /// A 17-digit ID that no member registers, so it counts as a non-protected account.
    /// </summary>
    private const string Alt = "76561198000000099";

    /// <summary>Checks a player file built from InjectionTemplate.txt for the given class and growth.</summary>
    private static void AssertBuiltFromTemplate(BotHarness bot, string steam64ID, string characterClass, string growth)
    {
        // The built file must have exactly 13 lines; the final Skip(11) comparison fails on any
        // extra line.
        string[] lines = File.ReadAllLines(bot.PlayerFile(steam64ID));
        int spawn = Array.IndexOf(File.ReadAllLines(bot.BotPath("InjectionSpawnPoints.txt")), lines[3]);
        Assert.Equal("{", lines[0]);
        Assert.Equal("    \"CharacterClass\": \"" + characterClass + "\",", lines[1]);
        Assert.Equal("    \"Growth\": \"" + growth + "\",", lines[2]);
        Assert.True(spawn >= 0);
        Assert.Equal(File.ReadAllLines(bot.BotPath("InjectionSpawnPointRotations.txt"))[spawn], lines[4]);
        Assert.Contains("CameraRotation_Thenyaw_Island", lines[5]);
        Assert.Matches("^    \"bGender\": (true|false),$", lines[6]);
        Assert.Equal(new[] { "Hunger", "Thirst", "Stamina", "Health" }.Select(x => "    \"" + x + "\": \"9999\","), lines.Skip(7).Take(4));
        Assert.DoesNotContain(lines, x => x.Contains("SkinPaletteSection"));
        Assert.Equal(new[] { "    \"SkinPaletteVariation\": \"6.0\"", "}" }, lines.Skip(11));
    }

    [Fact]
    public async Task Inject_BuildsANewPlayerFileFromTheTemplate_SetsTheRoleAndCounts()
    {
        await using BotHarness bot = await BotHarness.StartAsync();
        await bot.Register("alice", BotHarness.AliceSteam);

        // Lower-case "ava" still resolves, and a new injection gets the juvenile class name.
        Assert.Contains("alice- Dino AvaJuv has been injected into the server.", await bot.Reply("alice", "!inject ava"));

        AssertBuiltFromTemplate(bot, BotHarness.AliceSteam, "AvaJuv", "0.25");
        Assert.True(bot.HasRole("alice", StandInServer.HerbivoreRoleId));
        Assert.Equal("1", bot.Stats()[2]);
    }

    [Fact]
    public async Task Inject_RewritesTheDinoOnTheServer_AndRefusesAnUnknownDino()
    {
        await using BotHarness bot = await BotHarness.StartAsync();
        await bot.Register("alice", BotHarness.AliceSteam);
        bot.WritePlayer(BotHarness.AliceSteam, "AvaJuv");
        // Snapshot taken so the refused injection below can be shown to leave the file
        // byte-for-byte unchanged.
        string[] before = File.ReadAllLines(bot.PlayerFile(BotHarness.AliceSteam));

        Assert.Contains("doesn't exist in the list", await bot.Reply("alice", "!inject Trex"));
        Assert.Equal(before, File.ReadAllLines(bot.PlayerFile(BotHarness.AliceSteam)));

        // A non-juvenile class gets growth 0.5. The existing spawn line is kept, and the vitals
        // are still raised.
        Assert.Contains("alice- Changed dinosaur to the Velo.", await bot.Reply("alice", "!inject Velo"));
        string[] after = File.ReadAllLines(bot.PlayerFile(BotHarness.AliceSteam));
        Assert.Equal("    \"CharacterClass\": \"Velo\",", after[1]);
        Assert.Equal("    \"Growth\": \"0.5\",", after[2]);
        Assert.Equal(before[3], after[3]);
        Assert.Equal("    \"Health\": \"9999\",", after[10]);
        Assert.DoesNotContain(after, x => x.Contains("SkinPaletteSection"));
        // Switching to a carnivore replaces the herbivore role rather than adding a second role.
        Assert.True(bot.HasRole("alice", StandInServer.CarnivoreRoleId));
        Assert.False(bot.HasRole("alice", StandInServer.HerbivoreRoleId));
    }

    [Fact]
    public async Task AltInject_BuildsThePlayerFileForAnUnregisteredID_PostsAndCountsIt()
    {
        await using BotHarness bot = await BotHarness.StartAsync();

        // Bob never registers; an ID followed by a dino name is the other-account form of the
        // command.
        List<BotAction> actions = await bot.Say("bob", "!inject " + Alt + " Herrera");

        Assert.Contains(actions, x => x.Text.Contains("bob- your Dino HerreraJuv has been injected into the server."));
        // Injections into unprotected IDs are also announced in the bot-log channel with the
        // target ID.
        Assert.Contains(actions, x => x.Where == "bot-log" && x.Text.Contains("Non-Protected Account Injection") && x.Text.Contains("Steam64ID: " + Alt));
        AssertBuiltFromTemplate(bot, Alt, "HerreraJuv", "0.25");
        // The role goes to the sender, not to the target account.
        Assert.True(bot.HasRole("bob", StandInServer.CarnivoreRoleId));
        Assert.Equal("1", bot.Stats()[3]);
    }

    [Fact]
    public async Task AltInject_TakesTheDinoInAnyCase_AndItsGrowth()
    {
        await using BotHarness bot = await BotHarness.StartAsync();

        Assert.Contains("bob- your Dino AnkyJuv has been injected", await bot.Reply("bob", "!inject " + Alt + " anky"));

        AssertBuiltFromTemplate(bot, Alt, "AnkyJuv", "0.25");
        Assert.True(bot.HasRole("bob", StandInServer.HerbivoreRoleId));
    }

    [Fact]
    public async Task AltInject_RefusesABadSteam64ID_AProtectedID_AndAnUnknownDino()
    {
        await using BotHarness bot = await BotHarness.StartAsync();
        await bot.Register("alice", BotHarness.AliceSteam);

        // Checks run in this order: a non-numeric ID, then the length (3 instead of 17), then
        // whether a member has registered the ID. None of these refusals writes a file.
        Assert.Contains("You are not using the proper ID", await bot.Reply("bob", "!inject alice Anky"));
        Assert.Contains("It must be 17 digits long. The size of the ID you sent was 3", await bot.Reply("bob", "!inject 765 Anky"));
        Assert.Contains("you can not inject a dino into a protected account", await bot.Reply("bob", "!inject " + BotHarness.AliceSteam + " Anky"));
        Assert.False(File.Exists(bot.PlayerFile(BotHarness.AliceSteam)));
        // An unknown dino for a raw ID gets no reply at all, unlike the own-account form, and
        // writes no file.
        Assert.Empty(await bot.Reply("bob", "!inject " + Alt + " Trex"));
        Assert.False(File.Exists(bot.PlayerFile(Alt)));
        // The other-ID counter stays at zero after every refusal.
        Assert.Equal("0", bot.Stats()[3]);
    }
}
