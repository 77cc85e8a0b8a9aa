/*
 * Runs end-to-end tests of the bot's admin and moderator commands, each through a fresh BotHarness
 * like the account tests. Between them they show which role each command needs. !Dev, !Unban and
 * !rat work for the Admin role and are refused to the moderator, !Ban and !Rel work for either
 * role, and !rpt is refused to a plain member. Results are checked through the bot's replies and
 * through Bans.txt, the registration folders, the save slots and the save timers.
 */
using DiscordStandIn;
using Xunit;

public class AdminJobTests
{
    /// <summary>
    /// The exact text every non-admin gets while development mode is on; the moderator is refused
    /// too, so only the Admin role is exempt.
    /// </summary>
    private const string DevModeRefusal = "Commands are disabled while in development mode except for admins.";

    [Fact]
    public async Task Dev_TogglesDevMode_WhichLocksOutEveryoneButAdmins()
    {
        await using BotHarness bot = await BotHarness.StartAsync();

        List<BotAction> actions = await bot.Say("admin", "!Dev");
        // !Dev flips the mode and reports the new state in a DM to the admin who typed it; a
        // second !Dev turns it off again.
        Assert.Contains(new BotAction("dm", "admin", "Development Mode Enabled: True"), actions);
        Assert.Equal(DevModeRefusal, await bot.Reply("alice", "!Help"));
        Assert.Equal(DevModeRefusal, await bot.Reply("mod", "!reg " + BotHarness.AliceSteam));
        Assert.Contains("!Help Register", await bot.Reply("admin", "!Help"));

        Assert.Contains(new BotAction("dm", "admin", "Development Mode Enabled: False"), await bot.Say("admin", "!Dev"));
        Assert.Contains("!Help Register", await bot.Reply("alice", "!Help"));
    }

    [Fact]
    public async Task Ban_ByDiscordID_RefusesRegistration()
    {
        await using BotHarness bot = await BotHarness.StartAsync();

        Assert.Contains("mod- Banned User", await bot.Reply("mod", "!Ban " + bot.Id("alice")));

        // A ban by Discord ID adds that ID as a line of Bans.txt and refuses the member's
        // registration, leaving no registration file.
        Assert.Contains(bot.Id("alice").ToString(), File.ReadAllLines(bot.BotPath("Bans.txt")));
        Assert.Contains("has been banned", await bot.Reply("alice", "!reg " + BotHarness.AliceSteam));
        Assert.False(File.Exists(bot.RegistrationFile("alice")));
    }

    [Fact]
    public async Task Ban_BySteam64ID_RefusesEveryCommandThatChecksBans()
    {
        await using BotHarness bot = await BotHarness.StartAsync();
        await bot.Register("alice", BotHarness.AliceSteam);
        bot.WritePlayer(BotHarness.AliceSteam, "RexAdultS");
        string player = File.ReadAllText(bot.PlayerFile(BotHarness.AliceSteam));

        await bot.Say("admin", "!Ban " + BotHarness.AliceSteam);

        // Each listed command answers with the ban notice, while !saves uses its own wording. The
        // player file is compared before and after to show that no command changed it, and no save
        // folder exists for the banned Steam64ID.
        foreach (string command in new[] { "!Save 1", "!remove", "!Load 1", "!switch 1", "!Reset", "!inject Ava" })
        {
            Assert.Contains("has been banned", await bot.Reply("alice", command));
        }
        Assert.Contains("You are banned from using the bot.", await bot.Reply("alice", "!saves"));
        Assert.Contains("has been banned", await bot.Reply("bob", "!reg " + BotHarness.AliceSteam));
        Assert.Equal(player, File.ReadAllText(bot.PlayerFile(BotHarness.AliceSteam)));
        Assert.False(Directory.Exists(bot.BotPath("PlayerSaves/" + BotHarness.AliceSteam)));
    }

    [Fact]
    public async Task Unban_RemovesTheID_AndTheUserCanRegisterAgain()
    {
        await using BotHarness bot = await BotHarness.StartAsync();
        await bot.Say("admin", "!Ban " + bot.Id("bob"));
        await bot.Say("admin", "!Ban " + BotHarness.AliceSteam);

        Assert.Contains("admin- Admin has Unbanned a user.", await bot.Reply("admin", "!Unban " + bot.Id("bob")));

        // Bans.txt holds both kinds of ID in one list; unbanning bob's Discord ID removes that
        // line only and leaves Alice's Steam64ID banned.
        Assert.DoesNotContain(bot.Id("bob").ToString(), File.ReadAllLines(bot.BotPath("Bans.txt")));
        Assert.Contains(BotHarness.AliceSteam, File.ReadAllLines(bot.BotPath("Bans.txt")));
        await bot.Register("bob", BotHarness.BobSteam);
    }

    [Fact]
    public async Task Rel_DeletesTheRegistrationAndSaves_AfterCheckingTheSteam64ID()
    {
        await using BotHarness bot = await BotHarness.StartAsync();
        await bot.RegisterAndSave("alice", BotHarness.AliceSteam);

        // !Rel takes a Discord ID and a Steam64ID and applies the same format checks as !reg, here
        // a non-digit and a short ID. Nothing is deleted when a check fails.
        Assert.Contains("You are not using the proper ID", await bot.Reply("mod", "!Rel " + bot.Id("alice") + " 7656119800000000x"));
        Assert.Contains("It must be 17 digits long. The size of the ID you sent was 5", await bot.Reply("mod", "!Rel " + bot.Id("alice") + " 76561"));
        Assert.True(File.Exists(bot.RegistrationFile("alice")));

        await bot.Say("mod", "!Rel " + bot.Id("alice") + " " + BotHarness.AliceSteam);

        Assert.False(Directory.Exists(bot.BotPath("Registrations/" + bot.Id("alice"))));
        Assert.False(Directory.Exists(bot.BotPath("PlayerSaves/" + BotHarness.AliceSteam)));
        // Bob registering Alice's old Steam64ID shows that !Rel also freed it from the registered
        // list.
        await bot.Register("bob", BotHarness.AliceSteam);
    }

    [Fact]
    public async Task Rat_ResetsEveryRegisteredUsersSaveTimer()
    {
        await using BotHarness bot = await BotHarness.StartAsync();
        await bot.RegisterAndSave("alice", BotHarness.AliceSteam);
        await bot.RegisterAndSave("bob", BotHarness.BobSteam);
        // RegisterAndSave leaves each timer just under two hours ahead, so more than 100 minutes
        // tells a running timer from a reset one.
        Assert.True(bot.SaveTimer("alice") > DateTime.Now.AddMinutes(100));
        Assert.True(bot.SaveTimer("bob") > DateTime.Now.AddMinutes(100));

        await bot.Say("admin", "!rat");

        Assert.True(bot.SaveTimer("alice") <= DateTime.Now);
        Assert.True(bot.SaveTimer("bob") <= DateTime.Now);
    }

    [Fact]
    public async Task Rpt_ResetsOneUsersSaveTimer_AndReportsAnUnknownID()
    {
        await using BotHarness bot = await BotHarness.StartAsync();
        await bot.RegisterAndSave("alice", BotHarness.AliceSteam);
        await bot.RegisterAndSave("bob", BotHarness.BobSteam);

        // A successful !rpt sends nothing back, so an empty reply is expected here; an unknown ID
        // does get an answer.
        Assert.Empty(await bot.Reply("admin", "!rpt " + bot.Id("alice")));

        Assert.True(bot.SaveTimer("alice") <= DateTime.Now);
        Assert.True(bot.SaveTimer("bob") > DateTime.Now.AddMinutes(100));
        Assert.StartsWith("A client with that discordID does not exist", await bot.Reply("admin", "!rpt 12345"));
    }

    [Fact]
    public async Task AdminCommands_DoNothingForOtherMembers()
    {
        await using BotHarness bot = await BotHarness.StartAsync();
        await bot.RegisterAndSave("alice", BotHarness.AliceSteam);
        DateTime timer = bot.SaveTimer("alice");
        await bot.Say("admin", "!Ban " + bot.Id("bob"));

        // A refused admin command is ignored without any reply. The later checks on Bans.txt, the
        // slot file and the unchanged timer show that none of these commands acted.
        Assert.Empty(await bot.Reply("mod", "!Dev"));
        Assert.Contains("!Help Register", await bot.Reply("alice", "!Help"));
        Assert.Empty(await bot.Reply("mod", "!Unban " + bot.Id("bob")));
        Assert.Contains(bot.Id("bob").ToString(), File.ReadAllLines(bot.BotPath("Bans.txt")));
        Assert.Empty(await bot.Reply("alice", "!Ban " + bot.Id("mod")));
        Assert.DoesNotContain(bot.Id("mod").ToString(), File.ReadAllLines(bot.BotPath("Bans.txt")));
        Assert.Empty(await bot.Reply("alice", "!Rel " + bot.Id("alice") + " " + BotHarness.AliceSteam));
        Assert.Empty(await bot.Reply("mod", "!rat"));
        Assert.Empty(await bot.Reply("alice", "!rpt " + bot.Id("alice")));

        Assert.True(File.Exists(bot.SlotFile(BotHarness.AliceSteam, "1")));
        Assert.Equal(timer, bot.SaveTimer("alice"));
    }
}
