using System.Diagnostics;
using System.Net;
using System.Net.Sockets;
using System.Reflection;
using System.Text;
using DiscordStandIn;
using Xunit;

/// <summary>
/// The bot as it really runs: its build output copied into a fresh folder, Settings.txt pointed at an
/// in-process Discord stand-in and a temporary player folder, started as its own process.
/// </summary>
public sealed class BotHarness : IAsyncDisposable
{
    public const string AliceSteam = "76561198000000003";
    public const string BobSteam = "76561198000000004";

    public StandInServer Discord;
    public readonly string Root = Path.Combine(Path.GetTempPath(), "primordial-" + Guid.NewGuid().ToString("N"));
    public string BotFolder => Path.Combine(Root, "bot");
    public string PlayerFolder => Path.Combine(Root, "players") + "/";
    private readonly StringBuilder console = new StringBuilder();
    private Process bot;

    public string Console
    {
        get { lock (console) { return console.ToString(); } }
    }

    public static async Task<BotHarness> StartAsync(Action<BotHarness> beforeStart = null)
    {
        BotHarness harness = new BotHarness();
        TcpListener probe = new TcpListener(IPAddress.Loopback, 0);
        probe.Start();
        int port = ((IPEndPoint)probe.LocalEndpoint).Port;
        probe.Stop();
        harness.Discord = new StandInServer(port);
        await harness.Discord.StartAsync();

        string output = typeof(BotHarness).Assembly.GetCustomAttributes<AssemblyMetadataAttribute>().First(x => x.Key == "BotOutput").Value;
        Directory.CreateDirectory(harness.BotFolder);
        Directory.CreateDirectory(harness.PlayerFolder);
        foreach (string file in Directory.GetFiles(output))
        {
            File.Copy(file, Path.Combine(harness.BotFolder, Path.GetFileName(file)));
        }
        File.WriteAllLines(harness.BotPath("_GlobalStatistics.txt"), new[] { "0", "0", "0", "0", "0", "0" });
        File.WriteAllText(harness.BotPath("Bans.txt"), "");
        File.WriteAllText(harness.BotPath("RegisteredSteamIDS.txt"), "");
        string[] settings = File.ReadAllLines(harness.BotPath("Settings.txt"))
            .Where(x => !x.StartsWith("theIsleDirectory:") && !x.StartsWith("apiUrl:"))
            .Append("theIsleDirectory:" + harness.PlayerFolder)
            .Append("apiUrl:http://127.0.0.1:" + port + "/api/v10/")
            .ToArray();
        File.WriteAllLines(harness.BotPath("Settings.txt"), settings);

        beforeStart?.Invoke(harness);
        await harness.StartBotAsync();
        return harness;
    }

    /// <summary>Starts the bot process and waits until it is connected and has the guild.</summary>
    public async Task StartBotAsync()
    {
        ProcessStartInfo start = new ProcessStartInfo("dotnet", "Primordial_Bot.dll")
        {
            WorkingDirectory = BotFolder,
            RedirectStandardOutput = true,
            RedirectStandardError = true,
            RedirectStandardInput = true,
        };
        int printed = Console.Length;
        bot = Process.Start(start);
        bot.OutputDataReceived += (_, e) => { lock (console) { console.AppendLine(e.Data); } };
        bot.ErrorDataReceived += (_, e) => { lock (console) { console.AppendLine(e.Data); } };
        bot.BeginOutputReadLine();
        bot.BeginErrorReadLine();
        await WaitUntil(() => Console.Substring(printed).Contains("Gateway     Ready"), "the bot to connect");
    }

    public void StopBot()
    {
        bot.Kill(true);
        bot.WaitForExit();
    }

    /// <summary>
    /// A member says a command; returns what the bot did for it. Commands run one after another, so an
    /// admin's !stats said next marks the end of this one.
    /// </summary>
    public async Task<List<BotAction>> Say(string member, string text)
    {
        int first = Discord.Actions.Count;
        Discord.Say(member, text);
        string marker = Discord.Say("admin", "!stats").ToString();
        List<BotAction> actions = null;
        await WaitUntil(() =>
        {
            lock (Discord.Actions)
            {
                actions = Discord.Actions.Skip(first).ToList();
            }
            int end = actions.FindIndex(x => x.Kind == "deleted" && x.Text == marker);
            if (end < 0 || !actions.Skip(end).Any(x => x.Text.Contains("Total Accounts Registered")))
            {
                return false;
            }
            actions = actions.Take(end).ToList();
            return true;
        }, "a reply to " + text);
        return actions;
    }

    /// <summary>The text of everything the bot sent (messages and DMs) for a command.</summary>
    public async Task<string> Reply(string member, string text)
    {
        List<BotAction> actions = await Say(member, text);
        return string.Join("\n", actions.Where(x => x.Kind == "message" || x.Kind == "dm").Select(x => x.Text));
    }

    public async Task WaitUntil(Func<bool> condition, string what)
    {
        Stopwatch watch = Stopwatch.StartNew();
        while (!condition())
        {
            if (watch.Elapsed > TimeSpan.FromSeconds(20))
            {
                Assert.Fail("Timed out waiting for " + what + ". Stand-in saw:\n" + string.Join("\n", Discord.Actions) + "\nBot printed:\n" + Console);
            }
            await Task.Delay(25);
        }
    }

    public string BotPath(string relative) => Path.Combine(BotFolder, relative);

    public string PlayerFile(string steam64ID) => PlayerFolder + steam64ID + ".json";

    public string SlotFile(string steam64ID, string slot) => BotPath("PlayerSaves/" + steam64ID + "/" + slot + ".json");

    public string RegistrationFile(string member) => BotPath("Registrations/" + Id(member) + "/discordSteamID.txt");

    public ulong Id(string member) => Discord.FindMember(member).Id;

    public bool HasRole(string member, ulong role) => Discord.FindMember(member).Roles.Contains(role);

    /// <summary>
    /// Writes a player file in the injection template's layout, with the given character class. It is
    /// written beside the old one and moved over it, so it is a new file with its own file ID.
    /// </summary>
    public void WritePlayer(string steam64ID, string characterClass)
    {
        string[] lines = File.ReadAllLines(BotPath("InjectionTemplate.txt"));
        lines[1] = "    \"CharacterClass\": \"" + characterClass + "\",";
        File.WriteAllLines(PlayerFile(steam64ID) + ".new", lines);
        File.Move(PlayerFile(steam64ID) + ".new", PlayerFile(steam64ID), true);
    }

    public string[] Stats() => File.ReadAllLines(BotPath("_GlobalStatistics.txt"));

    /// <summary>When the member may save again, from their registration file.</summary>
    public DateTime SaveTimer(string member) => DateTime.Parse(File.ReadAllLines(RegistrationFile(member))[1].Substring("SaveAgainTime-".Length));

    public async Task Register(string member, string steam64ID)
    {
        Assert.Contains("Successfully linked", await Reply(member, "!reg " + steam64ID));
    }

    /// <summary>Registers the member and saves a carnivore of theirs into slot 1, which starts their save timer.</summary>
    public async Task RegisterAndSave(string member, string steam64ID)
    {
        await Register(member, steam64ID);
        WritePlayer(steam64ID, "RexAdultS");
        Assert.Contains("Successfully Backed up", await Reply(member, "!Save 1"));
    }

    public async ValueTask DisposeAsync()
    {
        if (bot != null && !bot.HasExited)
        {
            StopBot();
        }
        await Discord.StopAsync();
        Directory.Delete(Root, true);
    }
}
