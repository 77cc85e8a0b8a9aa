/*
 * Runs end-to-end tests of the bot's account commands, each starting a fresh bot against the
 * in-process Discord server through BotHarness. Members type commands, and the tests check both
 * what the bot sent and the files it left in its folder. Say returns every action for one command,
 * and Reply joins just the text of its messages and DMs. Register asserts a successful link, and
 * WritePlayer puts a player file in place before a save is tried.
 */
using System.Text.RegularExpressions;
using DiscordStandIn;
using Xunit;

public class AccountJobTests
{
    [Fact]
    public async Task Reg_LinksTheAccount_PostsIt_AndCountsIt()
    {
        await using BotHarness bot = await BotHarness.StartAsync();

        List<BotAction> actions = await bot.Say("alice", "!reg " + BotHarness.AliceSteam);

        string[] registration = File.ReadAllLines(bot.RegistrationFile("alice"));
        // The first line joins the Discord ID and Steam64ID with a pipe, and the second holds the
        // next allowed save time; a fresh registration sets that time to about now, so the member
        // may save at once.
        Assert.Equal(bot.Id("alice") + "|" + BotHarness.AliceSteam, registration[0]);
        Assert.StartsWith("SaveAgainTime-", registration[1]);
        Assert.True(Math.Abs((bot.SaveTimer("alice") - DateTime.Now).TotalMinutes) < 1);
        Assert.Equal(new[] { BotHarness.AliceSteam }, File.ReadAllLines(bot.BotPath("RegisteredSteamIDS.txt")));
        Assert.Contains("Steam64ID: " + BotHarness.AliceSteam, File.ReadAllText(bot.BotPath("LOGS/RegistrationLog.txt")));
        Assert.Contains(actions, x => x.Kind == "message" && x.Where == "bot-log" && x.Text.Contains("DiscordID: " + bot.Id("alice")) && x.Text.Contains("Steam64ID: " + BotHarness.AliceSteam));
        Assert.Contains(actions, x => x.Where == "bot-commands" && x.Text.Contains("alice- Successfully linked"));
        // The harness seeds _GlobalStatistics.txt with six zeros, so index 1 reading 1 shows that
        // this one registration was counted.
        Assert.Equal("1", bot.Stats()[1]);
    }

    [Fact]
    public async Task Reg_RefusesABadSteam64ID_AndASecondRegistration()
    {
        await using BotHarness bot = await BotHarness.StartAsync();

        Assert.Contains("You are not using the proper ID", await bot.Reply("alice", "!reg STEAM_0:1:1234"));
        Assert.Contains("It must be 17 digits long. The size of the ID you sent was 5", await bot.Reply("alice", "!reg 76561"));
        Assert.False(File.Exists(bot.RegistrationFile("alice")));

        await bot.Register("alice", BotHarness.AliceSteam);
        // A second !reg by the same member is refused, and bob is refused Alice's Steam64ID.
        // Neither refusal writes a file or raises the count checked at the end.
        Assert.Contains("has been registered. Transient Command Terminated.", await bot.Reply("alice", "!reg " + BotHarness.BobSteam));
        Assert.Equal(2, File.ReadAllLines(bot.RegistrationFile("alice")).Length);
        Assert.Contains("bob- Either your DiscordID or Steam64 ID has been registered.", await bot.Reply("bob", "!reg " + BotHarness.AliceSteam));
        Assert.False(Directory.Exists(bot.BotPath("Registrations/" + bot.Id("bob"))));
        Assert.Equal(new[] { BotHarness.AliceSteam }, File.ReadAllLines(bot.BotPath("RegisteredSteamIDS.txt")));
        Assert.Equal("1", bot.Stats()[1]);
    }

    [Fact]
    public async Task ST_RepliesTheTimeLeftBeforeTheNextSave()
    {
        await using BotHarness bot = await BotHarness.StartAsync();
        await bot.Register("alice", BotHarness.AliceSteam);

        Assert.Contains("alice- You can save again in - [0:0:0]", await bot.Reply("alice", "!ST"));
        // A member with no registration, here bob, also gets a zero wait rather than an error.
        Assert.Contains("bob- You can save again in - [0:0:0]", await bot.Reply("bob", "!ST"));

        bot.WritePlayer(BotHarness.AliceSteam, "RexAdultS");
        await bot.Reply("alice", "!Save 1");
        // Saving a carnivore into slot 1 starts a wait that reads just under two hours, 1:59
        // followed by minutes and seconds.
        Assert.Contains("You can save again in - [1:59:", await bot.Reply("alice", "!ST"));
    }

    [Fact]
    public async Task Del_DeletesTheRegistrationItsSteam64IDAndItsSaves()
    {
        await using BotHarness bot = await BotHarness.StartAsync();
        // Bob is registered first, so deleting Alice must remove just her line from
        // RegisteredSteamIDS.txt. Registering her again at the end shows that her Steam64ID was
        // freed.
        await bot.Register("bob", BotHarness.BobSteam);
        await bot.Register("alice", BotHarness.AliceSteam);
        bot.WritePlayer(BotHarness.AliceSteam, "RexAdultS");
        await bot.Reply("alice", "!Save 1");

        Assert.Contains("Account has been deleted", await bot.Reply("alice", "!Del"));

        Assert.False(Directory.Exists(bot.BotPath("Registrations/" + bot.Id("alice"))));
        Assert.Equal(new[] { BotHarness.BobSteam }, File.ReadAllLines(bot.BotPath("RegisteredSteamIDS.txt")));
        Assert.False(Directory.Exists(bot.BotPath("PlayerSaves/" + BotHarness.AliceSteam)));
        Assert.StartsWith("There is no accounted linked", await bot.Reply("alice", "!Del"));
        await bot.Register("alice", BotHarness.AliceSteam);
    }

    [Fact]
    public async Task Rnd_PicksANumberAndItsDinosaur()
    {
        await using BotHarness bot = await BotHarness.StartAsync();

        Match match = Regex.Match(await bot.Reply("alice", "!Rnd"), @"^```alice: Your Number Is: \[(\d+)\] You Have been Selected to play as: (.+)```$");

        Assert.True(match.Success);
        // The number in brackets must lie from 0 to 23 inclusive; the dinosaur name after it is
        // matched but not checked.
        Assert.InRange(int.Parse(match.Groups[1].Value), 0, 23);
    }

    [Fact]
    public async Task Rl_IsHaltedByItsOwnCode()
    {
        await using BotHarness bot = await BotHarness.StartAsync();

        // The reply is compared whole, spelling included, so any change to the halt text fails
        // this test.
        Assert.Equal("COMMAND EXECUTION HAULTED: Reason: (Deprecated) disabled for future revisions.", await bot.Reply("alice", "!rl"));
    }

    [Fact]
    public async Task Help_RepliesTheIndexAndEachTopic()
    {
        await using BotHarness bot = await BotHarness.StartAsync();

        Assert.Contains("```!Help Notices```", await bot.Reply("alice", "!Help"));
        Assert.Contains("!switch", await bot.Reply("alice", "!Help cmds"));
        Assert.Contains("use the command !Reg YourSteam64ID", await bot.Reply("alice", "!Help Register"));
        Assert.Contains("!Inject Herrera", await bot.Reply("alice", "!Help Injection"));
        Assert.Contains("!Inject YourSteamID64 DinoName", await bot.Reply("alice", "!Help NReg"));
        // Storage and Notices each come as two messages. Notices is read by position, so its
        // asserts depend on the order in which the bot sends those actions.
        List<BotAction> storage = await bot.Say("alice", "!Help Storage");
        Assert.Equal(2, storage.Count(x => x.Kind == "message"));
        Assert.Contains("Command 7:", storage.Last().Text);
        Assert.Contains("!Del - This command deletes your entire account", await bot.Reply("alice", "!Help Account"));
        List<BotAction> notices = await bot.Say("alice", "!Help Notices");
        Assert.Equal(2, notices.Count(x => x.Kind == "message"));
        Assert.StartsWith("'''NOTICES'''", notices[1].Text);
        Assert.Contains("NOTE #3", notices[2].Text);
    }
}
