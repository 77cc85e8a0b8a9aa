/*
 * Covers the storage commands !Save, !Load, !switch, !remove, !Reset and !saves for a registered
 * member whose slots are stored under their Steam64 ID. A stored slot file is the player file with
 * one extra first line, "gfid" plus the file ID, which marks the dino's identity. The tests check
 * the file moves between game and slots, roles, statistics counters, and the save timer that
 * blocks repeat saves until an admin's !rpt clears it.
 */
using DiscordStandIn;
using Xunit;

public class StorageJobTests
{
    private const string Alice = BotHarness.AliceSteam;

    private static async Task<BotHarness> StartWithAlice(string characterClass)
    {
        BotHarness bot = await BotHarness.StartAsync();
        await bot.Register("alice", Alice);
        // Null skips writing a player file, for tests that need the member to have no dino on the
        // server.
        if (characterClass != null)
        {
            bot.WritePlayer(Alice, characterClass);
        }
        return bot;
    }

    [Fact]
    public async Task Save_CopiesThePlayerFileUnderItsFileID_SetsTheRoleCountsAndStartsTheTimer()
    {
        await using BotHarness bot = await StartWithAlice("RexAdultS");
        string[] player = File.ReadAllLines(bot.PlayerFile(Alice));
        ulong fileID = new GetFileID().FileID(bot.PlayerFile(Alice));

        Assert.Contains("alice- Successfully Backed up your Dinosaur! You must wait 120 minutes", await bot.Reply("alice", "!Save 1"));

        // The slot file begins with the ID line, followed by the unchanged player file.
        Assert.Equal(new[] { "gfid" + fileID }.Concat(player), File.ReadAllLines(bot.SlotFile(Alice, "1")));
        Assert.True(bot.HasRole("alice", StandInServer.CarnivoreRoleId));
        Assert.Equal(new[] { "1", "1", "0", "0", "0", "1" }, bot.Stats());
        // The range from 118 to 121 allows for time passing between the save and this check.
        Assert.InRange((bot.SaveTimer("alice") - DateTime.Now).TotalMinutes, 118, 121);
    }

    [Fact]
    public async Task Save_RefusesABadSlot_NoPlayerFile_ARunningTimer_AndTheSameDinoInASecondSlot()
    {
        await using BotHarness bot = await StartWithAlice(null);

        Assert.Contains("Make sure the save slot you are entering is a number!", await bot.Reply("alice", "!Save one"));
        Assert.Contains("You do not currently have a Dinosaur on the server to save.", await bot.Reply("alice", "!Save 1"));

        bot.WritePlayer(Alice, "AvaJuv");
        await bot.Reply("alice", "!Save 12");
        // The earlier save in slot 12 started the timer; the reply shows the time left, which is
        // just under two hours.
        Assert.Contains("You cannot save at this time: you can save again in [1:59:", await bot.Reply("alice", "!Save 2"));

        // The admin command clears the timer, so the next save reaches the duplicate check.
        await bot.Say("admin", "!rpt " + bot.Id("alice"));
        // The dino's file ID already heads slot 12, so saving the same file into slot 1 is refused
        // and no slot file is created.
        Assert.Contains("you can not save the same exact dino into two slots", await bot.Reply("alice", "!Save 1"));
        Assert.False(File.Exists(bot.SlotFile(Alice, "1")));
        Assert.Equal("1", bot.Stats()[0]);
    }

    [Fact]
    public async Task Remove_DeletesThePlayerFileAndBothRoles_AndResetsTheTimerWithNothingStored()
    {
        await using BotHarness bot = await StartWithAlice("AvaJuv");
        await bot.Reply("alice", "!inject Ava");

        string reply = await bot.Reply("alice", "!remove");

        Assert.Contains("save timers have been reset automatically", reply);
        Assert.Contains("alice- Character deleted on server", reply);
        Assert.False(File.Exists(bot.PlayerFile(Alice)));
        Assert.False(bot.HasRole("alice", StandInServer.HerbivoreRoleId));
        Assert.False(bot.HasRole("alice", StandInServer.CarnivoreRoleId));
        // With nothing stored, removal also pushes the timer well into the past.
        Assert.True(bot.SaveTimer("alice") < DateTime.Now.AddMinutes(-200));
        Assert.Contains("You do not have a player on the server to delete.", await bot.Reply("alice", "!remove"));
    }

    [Fact]
    public async Task Load_PutsTheStoredDinoBackWithoutItsFileID_AndEmptiesTheSlot()
    {
        await using BotHarness bot = await StartWithAlice("RexAdultS");
        string[] rex = File.ReadAllLines(bot.PlayerFile(Alice));
        await bot.Reply("alice", "!Save 1");
        bot.WritePlayer(Alice, "AvaJuv");
        await bot.Reply("alice", "!inject Ava");

        Assert.Contains("alice- Successfully Loaded your Dinosaur on slot 1!", await bot.Reply("alice", "!Load 1"));

        // Loading drops the ID line, so the game file is identical to the one that was saved.
        Assert.Equal(rex, File.ReadAllLines(bot.PlayerFile(Alice)));
        Assert.False(File.Exists(bot.SlotFile(Alice, "1")));
        Assert.True(bot.HasRole("alice", StandInServer.CarnivoreRoleId));
        Assert.False(bot.HasRole("alice", StandInServer.HerbivoreRoleId));
    }

    [Fact]
    public async Task Load_RefusesABadSlot_AndAnUnknownSlot()
    {
        await using BotHarness bot = await StartWithAlice("RexAdultS");

        Assert.Contains("Make sure the slot you are trying to load is a number.", await bot.Reply("alice", "!Load x"));
        // A numeric slot with no slot file fails without touching the player file.
        Assert.Contains("alice- Load: Failed", await bot.Reply("alice", "!Load 4"));
        Assert.True(File.Exists(bot.PlayerFile(Alice)));
    }

    [Fact]
    public async Task Switch_SwapsGameAndSlot_MovesTheGameDinoIntoAnEmptySlot_AndNeedsADino()
    {
        await using BotHarness bot = await StartWithAlice("RexAdultS");
        string[] rex = File.ReadAllLines(bot.PlayerFile(Alice));
        await bot.Reply("alice", "!Save 1");
        bot.WritePlayer(Alice, "AvaJuv");
        string[] ava = File.ReadAllLines(bot.PlayerFile(Alice));
        ulong avaID = new GetFileID().FileID(bot.PlayerFile(Alice));
        // The timer from Save 1 also blocks switching.
        Assert.Contains("You cannot save at this time", await bot.Reply("alice", "!switch 1"));
        Assert.Contains("Make sure the slot you are trying to switch too is a number.", await bot.Reply("alice", "!switch x"));
        await bot.Say("admin", "!rpt " + bot.Id("alice"));

        Assert.Contains("Dino Transfer completed.", await bot.Reply("alice", "!switch 1"));
        Assert.Equal(rex, File.ReadAllLines(bot.PlayerFile(Alice)));
        // The swap stores the game dino under its own file ID and brings the stored Rex back
        // without its ID line.
        Assert.Equal(new[] { "gfid" + avaID }.Concat(ava), File.ReadAllLines(bot.SlotFile(Alice, "1")));
        Assert.True(bot.HasRole("alice", StandInServer.CarnivoreRoleId));
        // This swap raises the save counter from 1 to 2 and the carnivore counter from 1 to 2, and
        // restarts the timer.
        Assert.Equal(new[] { "2", "1", "0", "0", "0", "2" }, bot.Stats());
        Assert.True(bot.SaveTimer("alice") > DateTime.Now.AddMinutes(100));

        await bot.Say("admin", "!rpt " + bot.Id("alice"));
        // With an empty target slot, the game dino moves into storage, the player file is deleted
        // and the role is dropped.
        Assert.Contains("Your dino is now in storage in storage slot [2]", await bot.Reply("alice", "!switch 2"));
        Assert.False(File.Exists(bot.PlayerFile(Alice)));
        // Skip(1) drops the ID line that the move added.
        Assert.Equal(rex, File.ReadAllLines(bot.SlotFile(Alice, "2")).Skip(1));
        Assert.False(bot.HasRole("alice", StandInServer.CarnivoreRoleId));
        Assert.Equal(new[] { "3", "1", "0", "0", "0", "3" }, bot.Stats());

        await bot.Say("admin", "!rpt " + bot.Id("alice"));
        // With both the game and slot 3 empty there is nothing to move.
        Assert.Contains("You have neither a dino in the storage slot 3 nor on the server", await bot.Reply("alice", "!switch 3"));
    }

    [Fact]
    public async Task Switch_MovesTheStoredDinoIntoTheGame_WhenTheServerHasNone()
    {
        await using BotHarness bot = await StartWithAlice("AvaJuv");
        string[] ava = File.ReadAllLines(bot.PlayerFile(Alice));
        await bot.Reply("alice", "!Save 1");
        await bot.Reply("alice", "!remove");
        // The admin !rpt clears the timer set by Save 1, so the switch is not refused.
        await bot.Say("admin", "!rpt " + bot.Id("alice"));

        // With no game dino, the stored one moves into the game, its slot file is deleted and the
        // herbivore role is set.
        Assert.Contains("Moved storage dino from slot-1- into the game.", await bot.Reply("alice", "!switch 1"));

        Assert.Equal(ava, File.ReadAllLines(bot.PlayerFile(Alice)));
        Assert.False(File.Exists(bot.SlotFile(Alice, "1")));
        Assert.True(bot.HasRole("alice", StandInServer.HerbivoreRoleId));
        Assert.Equal(new[] { "2", "1", "0", "0", "2", "0" }, bot.Stats());
        Assert.True(bot.SaveTimer("alice") > DateTime.Now.AddMinutes(100));
    }

    [Fact]
    public async Task SaveRemoveAndSwitch_AnswerAnUnregisteredMemberWithTheirOwnMessage()
    {
        await using BotHarness bot = await BotHarness.StartAsync();

        Assert.Contains("bob- Your Discord isn't registered with the bot", await bot.Reply("bob", "!Save 1"));
        Assert.Contains("bob- You do not currently have a registered account.", await bot.Reply("bob", "!remove"));
        Assert.Contains("bob- You must first register your steam64ID", await bot.Reply("bob", "!switch 1"));
        // Load and Reset have no reply asserted; the check below only requires that no error
        // naming the registration file reaches the console.
        await bot.Say("bob", "!Load 1");
        await bot.Say("bob", "!Reset");
        Assert.DoesNotContain("discordSteamID.txt", bot.Console);
    }

    [Fact]
    public async Task Reset_ResetsTheTimerOnlyWithNoDinoAnywhere()
    {
        await using BotHarness bot = await StartWithAlice("RexAdultS");
        await bot.Reply("alice", "!Save 1");

        // A stored dino blocks a reset, and the running timer is left as it was.
        Assert.Contains("Command Result FAILED", await bot.Reply("alice", "!Reset"));
        Assert.True(bot.SaveTimer("alice") > DateTime.Now.AddMinutes(100));

        // The member's whole slot directory and player file are removed, so nothing is left in
        // either place.
        Directory.Delete(bot.BotPath("PlayerSaves/" + Alice), true);
        File.Delete(bot.PlayerFile(Alice));
        Assert.Contains("alice- Success! You have reset your account.", await bot.Reply("alice", "!Reset"));
        Assert.True(bot.SaveTimer("alice") <= DateTime.Now);
    }

    [Fact]
    public async Task Saves_DirectMessagesEveryStoredDinoWithItsSlot()
    {
        await using BotHarness bot = await StartWithAlice(null);
        Assert.Contains("You must first register", await bot.Reply("bob", "!saves"));
        Assert.Contains("you do not currently have any dino's saved", await bot.Reply("alice", "!saves"));

        bot.WritePlayer(Alice, "RexAdultS");
        await bot.Reply("alice", "!Save 10");
        bot.WritePlayer(Alice, "AvaJuv");
        await bot.Say("admin", "!rpt " + bot.Id("alice"));
        await bot.Reply("alice", "!Save 2");

        List<BotAction> actions = await bot.Say("alice", "!saves");
        // Apart from message deletions, the only action is one direct message listing each stored
        // class name with its slot under a header.
        Assert.Equal(new BotAction("dm", "alice", "NAME : SLOT\n \"AvaJuv\" : 2\n \"RexAdultS\" : 10\n"), actions.Single(x => x.Kind != "deleted"));
    }
}
