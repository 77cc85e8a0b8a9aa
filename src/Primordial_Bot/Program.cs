/*
 * Runs a Discord bot that keeps running totals in static fields and backs them with a six-line
 * statistics file beside the executable. Startup order matters: settings must be parsed first,
 * because the watched game directory, the token and the API address all come from them. After that
 * come the counters, the client and command wiring, login and an endless wait. Messages that start
 * with "!" or mention the bot go to the command modules found in the entry assembly, and failures
 * are only written to the console.
 */
using System.IO;
using System.Reflection;
using System.Threading.Tasks;
using Discord;
using Discord.Commands;
using Discord.Net.Rest;
using Discord.WebSocket;
using Microsoft.Extensions.DependencyInjection;
using System;
using System.Linq;

namespace Primordial_Bot
{
    public class Program
    {
        /// <summary>
        /// Each counter mirrors one line of _GlobalStatistics.txt, read once at startup and written
        /// back one line at a time by UpdateStatsFile.
        /// </summary>
        public static int globalSavesTotal = 0;
        public static int accountsCreated = 0;
        public static int totalInjections = 0;
        public static int totalAltInjections = 0;
        public static int totalInjectionsGlobal = 0;

        public static int totalHerbiesSaved = 0;
        public static int totalCarnivoresSaved = 0;

        /// <summary>
        /// Fixed text, not computed from the source.
        /// </summary>
        public static string totalBotLines = "This bot currently contains: 3,278 lines of code.";
        public static string totalBotCharacters = "This bot currently contains: 175,824 characters.";

        /// <summary>
        /// Stay zero until ParseSettingsFile finds the matching keys.
        /// </summary>
        public static ulong carnivoreRoleID;
        public static ulong herbivoreRoleID;
        public static ulong botChannelID;

        public static string theIsleDirectory;
        public static string backupLocation;

        private static string botToken = string.Empty;
        private static string apiUrl = string.Empty;

        public static string adminRole = string.Empty;
        public static string modRole = string.Empty;
        private DiscordSocketClient _client;
        public static bool devMode = false;
        private CommandService _commands;
        private IServiceProvider _services;
        private FileSystemWatcher _playerFileWatcher;

        public static void UpdateStatsFile(string sType)
        {
            string[] statsLines = File.ReadAllLines(AppDomain.CurrentDomain.BaseDirectory + @"/_GlobalStatistics.txt");

            if (sType == "gst")
            {
                statsLines[0] = globalSavesTotal.ToString();
            }
            else if (sType == "actg") // Accounts Created Global
            {
                statsLines[1] = accountsCreated.ToString();
            }
            else if (sType == "tri") // Total Injections (of any type)
            {
                statsLines[2] = totalInjections.ToString();
            }
            else if (sType == "tai") // Total Alt Injections (of any type)
            {
                statsLines[3] = totalAltInjections.ToString();
            }
            else if (sType == "ths")
            {
                statsLines[4] = totalHerbiesSaved.ToString();
            }
            else if (sType == "tcs")
            {
                statsLines[5] = totalCarnivoresSaved.ToString();
            }

            File.WriteAllLines(AppDomain.CurrentDomain.BaseDirectory + @"/_GlobalStatistics.txt", statsLines);
        }

        /// <summary>
        /// Blocks the synchronous entry point on the async startup so the process lives as long as
        /// the bot.
        /// </summary>
        private static void Main(string[] args) => new Program().RunBotAsync().GetAwaiter().GetResult();

        public async Task RunBotAsync()
        {
            await ParseSettingsFile();

            // Reports player files deleted from the game server's folder.
            _playerFileWatcher = new FileSystemWatcher(theIsleDirectory);
            _playerFileWatcher.Deleted += OnChanged;
            _playerFileWatcher.EnableRaisingEvents = true;

            // Each line re-reads the file. ElementAtOrDefault yields null when the file is too
            // short, and Int32.Parse then throws, so the file needs six integer lines.
            globalSavesTotal = Int32.Parse(File.ReadLines(AppDomain.CurrentDomain.BaseDirectory + @"/_GlobalStatistics.txt").ElementAtOrDefault(0));
            accountsCreated = Int32.Parse(File.ReadLines(AppDomain.CurrentDomain.BaseDirectory + @"/_GlobalStatistics.txt").ElementAtOrDefault(1));
            totalInjections = Int32.Parse(File.ReadLines(AppDomain.CurrentDomain.BaseDirectory + @"/_GlobalStatistics.txt").ElementAtOrDefault(2));
            totalAltInjections = Int32.Parse(File.ReadLines(AppDomain.CurrentDomain.BaseDirectory + @"/_GlobalStatistics.txt").ElementAtOrDefault(3));
            // Derived only at startup and never written to the file, for example 12 + 3 gives 15.
            totalInjectionsGlobal = totalInjections + totalAltInjections;
            totalHerbiesSaved = Int32.Parse(File.ReadLines(AppDomain.CurrentDomain.BaseDirectory + @"/_GlobalStatistics.txt").ElementAtOrDefault(4));
            totalCarnivoresSaved = Int32.Parse(File.ReadLines(AppDomain.CurrentDomain.BaseDirectory + @"/_GlobalStatistics.txt").ElementAtOrDefault(5));

            // Without the MessageContent intent Discord delivers guild messages with empty content.
            DiscordSocketConfig config = new DiscordSocketConfig();
            config.GatewayIntents |= GatewayIntents.MessageContent;
            // apiUrl points the client at another Discord API, such as the local stand-in.
            if (apiUrl != string.Empty)
            {
                // The factory ignores the base URL the client supplies and always uses apiUrl.
                config.RestClientProvider = _ => DefaultRestClientProvider.Create()(apiUrl);
            }
            _client = new DiscordSocketClient(config);
            _commands = new CommandService();

            // Registered as singletons so command modules can receive the same client and command
            // service through their constructors.
            _services = new ServiceCollection()
                .AddSingleton(_client)
                .AddSingleton(_commands)
                .BuildServiceProvider();

            _client.Log += Log;


            await RegisterCommandAsync();

            await _client.LoginAsync(TokenType.Bot, botToken);

            await _client.StartAsync();

            // Waits forever, which keeps the process alive while gateway events run on other
            // threads.
            await Task.Delay(-1);
            Console.ReadLine();
        }

        /// <summary>
        /// Runs synchronously, since it awaits nothing. A line is ignored unless it contains a key,
        /// and a repeated key keeps the last value.
        /// </summary>
        public async Task ParseSettingsFile()
        {
            string[] settingsData = File.ReadAllLines(AppDomain.CurrentDomain.BaseDirectory + @"Settings.txt");
            for (int count = 0; count < settingsData.Length; count++)
            {
                // The key may sit anywhere on the line. Replace strips every occurrence, and the
                // rest, spaces included, becomes the value, so "botChannelID:12345" gives 12345.
                // UInt64.Parse throws on a non-numeric ID and stops startup.
                if (settingsData[count].Contains("botToken:"))
                {
                    settingsData[count] = settingsData[count].Replace("botToken:", "");
                    botToken = settingsData[count];
                }
                if (settingsData[count].Contains("adminRoleName:"))
                {
                    settingsData[count] = settingsData[count].Replace("adminRoleName:", "");
                    adminRole = settingsData[count];
                }
                if (settingsData[count].Contains("modRoleName:"))
                {
                    settingsData[count] = settingsData[count].Replace("modRoleName:", "");
                    modRole = settingsData[count];
                }
                if (settingsData[count].Contains("carnivoreRoleID:"))
                {
                    settingsData[count] = settingsData[count].Replace("carnivoreRoleID:", "");
                    carnivoreRoleID = UInt64.Parse(settingsData[count]);
                }
                if (settingsData[count].Contains("herbivoreRoleID:"))
                {
                    settingsData[count] = settingsData[count].Replace("herbivoreRoleID:", "");
                    herbivoreRoleID = UInt64.Parse(settingsData[count]);
                }
                if (settingsData[count].Contains("botChannelID:"))
                {
                    settingsData[count] = settingsData[count].Replace("botChannelID:", "");
                    botChannelID = UInt64.Parse(settingsData[count]);
                }
                if (settingsData[count].Contains("theIsleDirectory:"))
                {
                    settingsData[count] = settingsData[count].Replace("theIsleDirectory:", "");
                    theIsleDirectory = settingsData[count];
                }
                if (settingsData[count].Contains("backupLocation:"))
                {
                    settingsData[count] = settingsData[count].Replace("backupLocation:", "");
                    backupLocation = settingsData[count];
                }
                if (settingsData[count].Contains("apiUrl:"))
                {
                    settingsData[count] = settingsData[count].Replace("apiUrl:", "");
                    apiUrl = settingsData[count];
                }
            }
        }

        private async Task UpdateRoles()
        {
        }

        /// <summary>
        /// Raised by the watcher on a thread-pool thread, not on the bot's gateway thread.
        /// </summary>
        private void OnChanged(object source, FileSystemEventArgs e)
        {
            Console.WriteLine("Test");


            // Deleted

            if (e.ChangeType == WatcherChangeTypes.Deleted)
            {
                Console.WriteLine("PLAYER DIED");
                Console.WriteLine($"Player File Deleted: {e.ChangeType}");
            }

        }

        /// <summary>
        /// Completes synchronously, because writing to the console needs no awaiting.
        /// </summary>
        private Task Log(LogMessage arg)
        {
            Console.WriteLine(arg);
            return Task.CompletedTask;
        }

        /// <summary>
        /// AddModulesAsync scans the entry assembly for command modules and builds them with
        /// _services, so the service provider must exist before this call.
        /// </summary>
        public async Task RegisterCommandAsync()
        {
            _client.MessageReceived += HandleCommandAsync;
            await _commands.AddModulesAsync(Assembly.GetEntryAssembly(), _services);
        }

        private async Task HandleCommandAsync(SocketMessage arg)
        {
            // System messages are not SocketUserMessage and become null here. Bot authors are
            // skipped so bots cannot trigger commands.
            var message = arg as SocketUserMessage;
            if (message is null || message.Author.IsBot) return;

            // The prefix checks set argPos to the prefix length, for example 1 for "!stats", so
            // ExecuteAsync parses the command from that point.
            int argPos = 0;
            if (message.HasStringPrefix("!", ref argPos) ||
                message.HasMentionPrefix(_client.CurrentUser, ref argPos))
            {
                var context = new SocketCommandContext(_client, message);
                var result = await _commands.ExecuteAsync(context, argPos, _services);

                // Unknown commands, bad arguments and exceptions in commands all arrive here as
                // failed results and are only logged.
                if (!result.IsSuccess)
                {
                    Console.WriteLine(result.ErrorReason);
                }
            }
        }

    }
}
