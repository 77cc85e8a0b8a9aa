/*
 * Checks bot start-up and message dispatch: loading the saved counters, prefix and mention
 * commands, and messages that are ignored. It also checks that statistics survive a restart and
 * that the player-file watcher reports deletions on the console.
 */
using DiscordStandIn;
using Xunit;

public class ProgramJobTests
{
    [Fact]
    public async Task Start_LoadsTheTotals_RunsPrefixAndMentionCommands_IgnoresBots_PrintsFailures()
    {
        // The callback seeds the statistics file before the bot starts, so the loaded values come
        // from disk.
        await using BotHarness bot = await BotHarness.StartAsync(x =>
            File.WriteAllLines(x.BotPath("_GlobalStatistics.txt"), new[] { "5", "4", "3", "2", "1", "7" }));

        string stats = await bot.Reply("alice", "!stats");
        Assert.Contains("Total Times the Save system has been used: 5", stats);
        Assert.Contains("Total Accounts Registered: 4", stats);
        Assert.Contains("Total Injection Count: 5", stats);
        Assert.Contains("Herbies have Saved: 1", stats);
        Assert.Contains("Carnies have Saved: 7", stats);

        Assert.Contains("HAULTED", await bot.Reply("alice", "<@" + StandInServer.BotId + "> rl"));
        // Messages from the member named "Primordial Bot" get no response, even with the prefix.
        Assert.Empty(await bot.Say("Primordial Bot", "!rl"));
        Assert.Empty(await bot.Say("alice", "rl"));

        // An unknown command produces no Discord action; it is only reported on the console.
        Assert.Empty(await bot.Say("alice", "!nosuchcommand"));
        Assert.Contains("Unknown command.", bot.Console);
    }

    [Fact]
    public async Task Statistics_AreWrittenToTheirLine_AndReadAgainAtTheNextStart()
    {
        await using BotHarness bot = await BotHarness.StartAsync();
        await bot.Register("alice", BotHarness.AliceSteam);
        Assert.Equal(new[] { "0", "1", "0", "0", "0", "0" }, File.ReadAllLines(bot.BotPath("_GlobalStatistics.txt")));

        bot.StopBot();
        await bot.StartBotAsync();

        Assert.Contains("Total Accounts Registered: 1", await bot.Reply("alice", "!stats"));
    }

    [Fact]
    public async Task PlayerFileWatcher_ReportsADeletedPlayerFile()
    {
        await using BotHarness bot = await BotHarness.StartAsync();
        bot.WritePlayer(BotHarness.AliceSteam, "RexAdultS");

        File.Delete(bot.PlayerFile(BotHarness.AliceSteam));

        // The watcher reports the deletion asynchronously, so the test polls the console instead
        // of checking it once.
        await bot.WaitUntil(() => bot.Console.Contains("PLAYER DIED"), "the watcher");
    }
}
