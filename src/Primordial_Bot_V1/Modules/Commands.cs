/*
 * Discord command module for a game-server bot that links a member's Discord ID to a 17-digit
 * Steam64 ID and then saves, loads, swaps, injects and removes that player's character file in the
 * game save folder named by Program.theIsleDirectory. All state lives in plain files under the
 * application base directory: Registrations/<discordID>/discordSteamID.txt holds a
 * 'discordID|steam64' line followed by a 'SaveAgainTime-<time>' line,
 * PlayerSaves/<steam64>/<slot>.json holds stored copies headed by a 'gfid' marker line, and
 * Bans.txt and RegisteredSteamIDS.txt hold one ID per line. Most player commands follow one
 * sequence: delete the invoking message, pass a gate that admits everyone outside dev mode and
 * only admins inside it, read the registration file, test the ban list against both IDs, then act.
 * Save, Load, Switch and Inject set the herbivore or carnivore role from
 * ConversionSystem.DinoType, and every change to a Program counter is followed by an
 * UpdateStatsFile call.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.IO;
using System.Text;
using Discord;
using System.Threading.Tasks;
using Discord.Commands;
using Primordial_Bot;
using Primordial_Bot_V1.Checking;

namespace Primordial_Bot_V1.Modules
{
    /// <summary>
    /// Discord.Net creates this module and runs the [Command] method whose name and argument count
    /// match the message; Context supplies the guild, author, client and message. Nearly every
    /// method casts Context.User to SocketGuildUser with 'as' and then reads its roles, so the
    /// commands expect to be invoked from a guild channel. The role checks all look roles up by the
    /// configured names on Program rather than by ID.
    /// </summary>
    public class Commands : ModuleBase<SocketCommandContext>
    {

        /// <summary>
        /// Admin-only toggle for Program.devMode, the flag that the player commands consult: while
        /// it is true only holders of the admin role get past their gates, and everyone else is
        /// told commands are disabled. The result goes to the caller by DM, e.g. 'Development Mode
        /// Enabled: True' right after switching it on, so nothing about the toggle is left in the
        /// channel.
        /// </summary>
        [Command("Dev")]
        public async Task EnableDevMode()
        {
            var m = Context.Message;
            // The command message is deleted before the role check, so it disappears from the
            // channel even when the caller isn't allowed to use it.
            await m.DeleteAsync();

            var user = Context.User as Discord.WebSocket.SocketGuildUser;

            // The role is found by its configured name; when several roles share that name only
            // the first one returned counts, and the member must hold that exact role object for
            // Contains to match.
            var role = Context.Guild.Roles.FirstOrDefault(x => x.Name == Program.adminRole);

            if (user.Roles.Contains(role))
            {
                // Flips instead of setting, so calling the command twice returns to the starting
                // state; the DM reports the value after the flip.
                Program.devMode = !Program.devMode;
                await user.SendMessageAsync("Development Mode Enabled: " + Program.devMode);
            }
        }

        /// <summary>
        /// Admin-only command that takes an ID off the ban list by rewriting Bans.txt with every
        /// line except those equal to the argument. The argument may be either a Discord ID or a
        /// Steam64 ID, because the ban checks elsewhere compare each line with both.
        /// </summary>
        [Command("Unban")]
        public async Task UnBan(string param)
        {
            var m = Context.Message;
            await m.DeleteAsync();

            var User = Context.User as Discord.WebSocket.SocketGuildUser;

            var role = Context.Guild.Roles.FirstOrDefault(x => x.Name == Program.adminRole);

            if (User.Roles.Contains(role))
            {

                // The whole list is read into memory first; the same file is reopened for
                // overwrite further down, so the read has to be complete before the writer
                // truncates it. ReadAllLines throws when Bans.txt doesn't exist yet.
                string[] bannedUsers = File.ReadAllLines(AppDomain.CurrentDomain.BaseDirectory + "/Bans.txt");
                StringBuilder sb = new StringBuilder();
                for (int i = 0; i < bannedUsers.Length; i++)
                {
                    // Exact, case-sensitive comparison: every copy of the ID is dropped, while an
                    // entry with extra spaces around it is kept.
                    if (bannedUsers[i] != param)
                    {
                        sb.AppendLine(bannedUsers[i]);
                    }
                }

                // Append set to false truncates Bans.txt, so the filtered copy replaces the old
                // list rather than being added to it.
                using (StreamWriter writer = new StreamWriter(AppDomain.CurrentDomain.BaseDirectory + "/Bans.txt", false))
                {
                    writer.WriteLine(sb.ToString());
                }
                // The reply names the admin who ran the command, not the ID that was removed.
                await ReplyAsync("```" + User.Username + "- Admin has Unbanned a user.```");
            }
        }

        /// <summary>
        /// Admin or moderator command that appends one entry to Bans.txt. Nothing checks whether
        /// the text is a Discord or Steam64 ID or whether it is already listed, so repeated bans
        /// add duplicate lines, all of which Unban removes together. The ban is also written to the
        /// console.
        /// </summary>
        [Command("Ban")]
        public async Task Ban(string param)
        {
            var m = Context.Message;
            await m.DeleteAsync();
            var User = Context.User as Discord.WebSocket.SocketGuildUser;

            var role = Context.Guild.Roles.FirstOrDefault(x => x.Name == Program.adminRole);
            // The moderator role is looked up the same way as the admin role, by its configured
            // name, so either can pass the gate below.
            var modRole = Context.Guild.Roles.FirstOrDefault(x => x.Name == Program.modRole);

            // The single '|' evaluates both Contains calls before combining them; the gate passes
            // when the member holds either role.
            if (User.Roles.Contains(role) | User.Roles.Contains(modRole))
            {
                Console.WriteLine("Admin/Moderator has banned the user: " + param);
                // Append mode creates Bans.txt when it is missing and adds the ID as a new last
                // line.
                using (StreamWriter writer = new StreamWriter(AppDomain.CurrentDomain.BaseDirectory + "/Bans.txt", true))
                {
                    writer.WriteLine(param);
                }

                await ReplyAsync("```" + User.Username + "- Banned User from using Primordial Bot indefinitely.```");
            }
        }

        /// <summary>
        /// Admin or moderator command that deletes one registration folder (first argument, a
        /// Discord ID) and one save folder (the remainder of the message, a Steam64 ID). The two
        /// IDs are not checked against each other, so they may belong to different players, and
        /// RegisteredSteamIDS.txt is left as it is. No reply is sent when the deletion succeeds;
        /// only the three validation failures answer.
        /// </summary>
        [Command("Rel")]
        public async Task Relinquish(string param, [Remainder]string paramTwo)
        {
            var m = Context.Message;
            await m.DeleteAsync();
            var User = Context.User as Discord.WebSocket.SocketGuildUser;

            var role = Context.Guild.Roles.FirstOrDefault(x => x.Name == Program.adminRole);
            var modRole = Context.Guild.Roles.FirstOrDefault(x => x.Name == Program.modRole);

            if (User.Roles.Contains(role) | User.Roles.Contains(modRole))
            {
                long returnVal;
                // TryParse only proves the text is an integer; the length test below enforces the
                // 17-character form. For example a 16-digit number passes here, fails the next
                // check and the reply quotes 16.
                var isCorrectID = long.TryParse(paramTwo, out returnVal);

                if (!isCorrectID)
                {
                    await ReplyAsync("```" + User.Username + "-You are not using the proper ID. Don't use the SteamID, SteamID3, only use the SteamID64```");
                    return;
                }

                if (paramTwo.Length != 17)
                {
                    await ReplyAsync("```" + User.Username + "The ID you sent is not the correct length. It must be 17 digits long. The size of the ID you sent was " + paramTwo.Length + "```");
                    return;
                }

                // The Discord ID becomes a directory name under Registrations, so empty or blank
                // text, '.', '..' and any character the OS forbids in file names are rejected
                // before it is joined into the path; with '..' the recursive delete below would
                // point at the base directory itself instead of one registration folder.
                if (string.IsNullOrWhiteSpace(param) || param == "." || param == ".." || param.IndexOfAny(Path.GetInvalidFileNameChars()) >= 0)
                {
                    await ReplyAsync("```" + User.Username + "- The DiscordID you sent is not valid.```");
                    return;
                }


                // paramTwo has already passed the numeric and 17-character checks, so it is a
                // single path segment inside PlayerSaves.
                string saveDirectory = AppDomain.CurrentDomain.BaseDirectory + "/PlayerSaves/" + paramTwo;

                // Each folder is deleted only when present and recursively with its files, so a
                // player who has a registration but no saves, or saves but no registration, is
                // handled without an exception.
                if (Directory.Exists(AppDomain.CurrentDomain.BaseDirectory + "/Registrations/" + param))
                {
                    Directory.Delete(AppDomain.CurrentDomain.BaseDirectory + "/Registrations/" + param, true);
                }
                if (Directory.Exists(saveDirectory))
                {
                    Directory.Delete(saveDirectory, true);
                }
            }
        }

        /// <summary>
        /// Posts the lifetime counters kept on Program in one code block. There is no role or
        /// dev-mode gate, so any member can run it at any time.
        /// </summary>
        [Command("stats")]
        public async Task GlobalStats()
        {
            var m = Context.Message;
            await m.DeleteAsync();

            int totalActs = Program.accountsCreated;
            int totalSaves = Program.globalSavesTotal;

            int totalRegInjections = Program.totalInjections;
            int totalAltInjections = Program.totalAltInjections;
            // The grand total is computed here from the two stored counters rather than stored
            // itself; e.g. 40 registered injections and 12 alt injections show a total of 52.
            int totalGlobalInjections = totalRegInjections + totalAltInjections;

            int totalHerbieSavesGlobal = Program.totalHerbiesSaved;
            int totalCarnieSavesGlobal = Program.totalCarnivoresSaved;

            StringBuilder sb = new StringBuilder();
            sb.AppendLine("```");
            sb.AppendLine("Creator - Sam Example (SampleDev), Sample-Studio.");
            sb.AppendLine("Total Accounts Registered: " + totalActs);
            sb.AppendLine("Total Times the Save system has been used: " + totalSaves);
            sb.AppendLine("Total Times Registered Users have Injected: " + totalRegInjections);
            sb.AppendLine("Total Times Non Reg users injected Alt acts: " + totalAltInjections);
            sb.AppendLine("Total Injection Count: " + totalGlobalInjections);
            // Only the herbivore and carnivore save counters are split by group; the line above
            // the two values says they count saves over time, not characters currently stored.
            sb.AppendLine("__Below is just info on how many times the groups have saved, not how many currently.__");
            sb.AppendLine("Herbies have Saved: " + totalHerbieSavesGlobal);
            sb.AppendLine("Carnies have Saved: " + totalCarnieSavesGlobal);
            // These two Program values are appended as ready-made text lines rather than numbers,
            // so their wording comes from Program.
            sb.AppendLine(Program.totalBotLines);
            sb.AppendLine(Program.totalBotCharacters);
            sb.AppendLine("```");

            // The opening and closing triple backticks make the whole reply render as one code
            // block.
            await ReplyAsync(sb.ToString());

        }


        /// <summary>
        /// This doesn't work properly or I can't get it to work, so disabling.
        /// </summary>
        [System.Obsolete("Do not use this command, it doesn't work properly. This needs to be fixed.")]
        [Command("rl")]
        public async Task UpdateUserRoles()
        {
            // The command only replies with this halt message and changes nothing.
            await ReplyAsync("COMMAND EXECUTION HAULTED: Reason: (Deprecated) disabled for future revisions.");
        }

        /// <summary>
        /// Thread entry point that runs ScanGuildServer().
        /// </summary>
        private void ScanGuildServerThread(object e)
        {
            // Fits a callback that takes one object argument; the argument is ignored, and the
            // Task from ScanGuildServer is not awaited, so this method returns once the scan
            // reaches its first awaited call that doesn't finish at once.
            ScanGuildServer();
        }

        /// <summary>
        /// Scans the discord for users and an updated dino on their isle data
        /// to attempt to correct their roles if they don't have the proper roles for their
        /// correct dinosaur.
        /// </summary>
        private async Task ScanGuildServer()
        {

            // Copies the guild's cached member list into a List so the nested loops below index a
            // fixed snapshot.
            var users = new List<Discord.WebSocket.SocketGuildUser>();
            users.AddRange(Context.Guild.Users);

            string discordLinkedProfiles = AppDomain.CurrentDomain.BaseDirectory + "/Registrations/";
            List<string> discordProfileIDs = new List<string>();
            List<string> discordSteamIDs = new List<string>();

            // Lists every file in every subfolder of Registrations, not just discordSteamID.txt,
            // so any other file placed there also contributes its first line to the lists below.
            string[] accountDirectories = Directory.GetFiles(discordLinkedProfiles, "*.*", SearchOption.AllDirectories);

            for (int i = 0; i < accountDirectories.Length; i++)
            {
                // Only the first line is read; in the registration layout it holds
                // 'discordID|steam64'.
                var line = File.ReadLines(accountDirectories[i]).ElementAtOrDefault(0);
                int seperatorIndex = line.IndexOf('|');

                // A Discord ID is recorded only when the separator exists and is not the first
                // character, e.g. '123|456' gives '123'.
                if (seperatorIndex > 0)
                {
                    string discordID = line.Substring(0, seperatorIndex);
                    discordProfileIDs.Add(discordID);
                }
                // The Steam part is added whatever happened above; with no separator IndexOf
                // returns -1 and the whole line is taken. The two lists pair up by index only
                // while every first line has a '|' after at least one character.
                string steamID = line.Substring(line.IndexOf('|') + 1);
                discordSteamIDs.Add(steamID);
            }


            //Loop for users found through directories.
            for (int i = 0; i < discordProfileIDs.Count; i++)
            {
                //Go through each user found, loop for guild users
                for (int x = 0; x < users.Count; x++)
                {
                    // This path depends only on the registration index i, not on the member index
                    // x, so a missing game file breaks out of the member loop and moves to the
                    // next registration. ulong.Parse in the comparison below throws when a
                    // recorded Discord ID is not numeric.
                    string theIslePlayerDataPath = Program.theIsleDirectory + discordSteamIDs[i] + ".json";

                    if (!File.Exists(theIslePlayerDataPath))
                    {
                        break;
                    }

                    //Compare account users to guild users
                    if (users[x].Id == ulong.Parse(discordProfileIDs[i]))
                    {
                        //Get IsleData and determine type and classname
                        string fName = File.ReadLines(theIslePlayerDataPath).ElementAtOrDefault(1);
                        // The game file's second line is handed to DinoType; a result of 'H'
                        // selects the herbivore role and any other result the carnivore role.
                        string t = ConversionSystem.DinoType(fName);


                        if (t == "H")
                        {
                            ulong roleID = Program.herbivoreRoleID;
                            ulong removeID = Program.carnivoreRoleID;
                            var dinoRole = users[x].Guild.GetRole(roleID);
                            var removeRole = users[x].Guild.GetRole(removeID);
                            // The matching role is added and the opposite one removed, so the
                            // member ends up holding just one of the pair.
                            await users[x].AddRoleAsync(dinoRole);
                            await users[x].RemoveRoleAsync(removeRole);
                        }
                        else
                        {

                            ulong roleID = Program.carnivoreRoleID;
                            ulong removeID = Program.herbivoreRoleID;
                            var dinoRole = users[x].Guild.GetRole(roleID);
                            var removeRole = users[x].Guild.GetRole(removeID);
                            await users[x].AddRoleAsync(dinoRole);
                            await users[x].RemoveRoleAsync(removeRole);
                            // Only the carnivore branch stops scanning members after a match; the
                            // herbivore branch goes on through the rest of the member list for the
                            // same registration.
                            break;
                        }

                    }

                }
            }

            // Console output only; the guild sees no message when the scan ends.
            Console.WriteLine("Finished!");
        }

        /// <summary>
        /// Picks one of 24 character names at random and posts it with the drawn number. There is
        /// no registration, ban or dev-mode check, so any member can use it.
        /// </summary>
        [Command("Rnd")]
        public async Task RandomNumber()
        {
            var m = Context.Message;
            await m.DeleteAsync();

            var user = Context.User as Discord.WebSocket.SocketGuildUser;


            string userName = user.Username;

            Random r = new Random();
            // The upper bound is exclusive, so rndNum falls in 0 to 23 and every possible value
            // has a branch below; e.g. 0 gives 'Shant', 20 gives 'Rex' and 23 gives 'Sub Giga'.
            int rndNum = r.Next(0, 24);
            string dinoType = "";

            if (rndNum == 0)
            {
                dinoType = "Shant";
            }
            else if (rndNum == 1)
            {
                dinoType = "Stego";
            }
            else if (rndNum == 2)
            {
                dinoType = "Theri";
            }
            else if (rndNum == 3)
            {
                dinoType = "Acro";
            }
            else if (rndNum == 4)
            {
                dinoType = "Alberto";
            }
            else if (rndNum == 5)
            {
                dinoType = "Bary";
            }
            else if (rndNum == 6)
            {
                dinoType = "Spino";
            }
            else if (rndNum == 7)
            {
                dinoType = "Dibble";
            }
            else if (rndNum == 8)
            {
                dinoType = "Dryo";
            }
            else if (rndNum == 9)
            {
                dinoType = "Galli";
            }
            else if (rndNum == 10)
            {
                dinoType = "Maia";
            }
            else if (rndNum == 11)
            {
                dinoType = "Pachy";
            }
            else if (rndNum == 12)
            {
                dinoType = "Para";
            }
            else if (rndNum == 13)
            {
                dinoType = "Trike";
            }
            else if (rndNum == 14)
            {
                dinoType = "Allo";
            }
            else if (rndNum == 15)
            {
                dinoType = "Carno";
            }
            else if (rndNum == 16)
            {
                dinoType = "Cera";
            }
            else if (rndNum == 17)
            {
                dinoType = "Dilo";
            }
            else if (rndNum == 18)
            {
                dinoType = "Giga";
            }
            else if (rndNum == 19)
            {
                dinoType = "Sucho";
            }
            else if (rndNum == 20)
            {
                dinoType = "Rex";
            }
            else if (rndNum == 21)
            {
                dinoType = "Utah";
            }
            else if (rndNum == 22)
            {
                dinoType = "Sub Rex";
            }
            else if (rndNum == 23)
            {
                dinoType = "Sub Giga";
            }


            // The username and the chosen name share one code-block reply in the channel.
            await ReplyAsync("```" + userName + ": Your Number Is: [" + rndNum + "] You Have been Selected to play as: " + dinoType + "```");
        }

        /// <summary>
        /// Links the caller's Discord ID to one Steam64 ID. It refuses a Steam ID already linked to
        /// any Discord account and a caller whose own registration file already contains either ID.
        /// A successful first registration writes the two-line registration file, appends the Steam
        /// ID to RegisteredSteamIDS.txt (the list the two-argument inject refuses), logs the
        /// details, announces them in the bot channel and bumps the account counter.
        /// </summary>
        [Command("reg")]
        public async Task RegisterSteam64(string steam64ID)
        {
            var user = Context.User as Discord.WebSocket.SocketGuildUser;

            string userID = user.Id.ToString();
            string userName = user.Username;
            // Nickname can be null for members without one; string concatenation turns null into
            // empty text in the log and the announcement.
            string nickName = user.Nickname;

            var role = Context.Guild.Roles.FirstOrDefault(x => x.Name == Program.adminRole);

            // Unlike most commands, the member, IDs and admin role are read before the message is
            // deleted; none of them depends on the message still existing.
            var m = Context.Message;
            await m.DeleteAsync();

            // A single '|' with the negated flag: outside dev mode every member passes, inside dev
            // mode only admins do.
            if (user.Roles.Contains(role) | !Program.devMode)
            {

                long returnVal;
                var isCorrectID = long.TryParse(steam64ID, out returnVal);

                if (!isCorrectID)
                {
                    await ReplyAsync("```" + userName + "- You are not using the proper ID. Don't use the SteamID, SteamID3, only use the SteamID64```");
                    return;
                }

                // The length is counted on the raw text, e.g. a 16-digit ID fails here and the
                // reply quotes 16.
                if (steam64ID.Length != 17)
                {
                    await ReplyAsync("```" + userName + "- The ID you sent is not the correct length. It must be 17 digits long. The size of the ID you sent was " + steam64ID.Length + "```");
                    return;
                }

                // The caller counts as banned when any line equals their Discord ID or the Steam
                // ID being registered, so a banned Steam ID cannot be linked again from another
                // Discord account.
                bool isUserBanned = false;

                if (File.Exists(AppDomain.CurrentDomain.BaseDirectory + "/Bans.txt"))
                {
                    string[] readBanList = File.ReadAllLines(AppDomain.CurrentDomain.BaseDirectory + "/Bans.txt");

                    if (readBanList.Length == 0)
                    {
                        isUserBanned = false;
                    }
                    else
                    {
                        // The loop does not stop at the first hit; the flag only ever changes from
                        // false to true, so later lines cannot clear it.
                        for (int i = 0; i < readBanList.Length; i++)
                        {
                            if (readBanList[i] == userID)
                            {
                                isUserBanned = true;
                            }
                            else if (readBanList[i] == steam64ID)
                            {
                                isUserBanned = true;
                            }

                        }
                    }
                }

                if (!isUserBanned)
                {

                    // Captured once so both timer lines written below carry the same timestamp;
                    // storing the current time lets a newly registered player save straight away,
                    // because Save only needs the present time to be at or after the stored one.
                    DateTime nowDateTime = DateTime.Now;
                    string LogPath = AppDomain.CurrentDomain.BaseDirectory + "/LOGS/RegistrationLog.txt";

                    // LOGS is created up front because the StreamWriter calls below create the log
                    // file itself but not its folder.
                    if (Directory.Exists(AppDomain.CurrentDomain.BaseDirectory + "/LOGS/") == false)
                    {
                        Directory.CreateDirectory(AppDomain.CurrentDomain.BaseDirectory + "/LOGS/");
                    }

                    string discordIDCheck = AppDomain.CurrentDomain.BaseDirectory + "/Registrations/" + userID + "/discordSteamID.txt";

                    // True when any discordSteamID.txt anywhere under Registrations has a line
                    // ending in '|' plus this Steam ID, meaning the Steam ID is already linked to
                    // some Discord account. The Directory.Exists test comes first so GetFiles
                    // isn't called on a missing folder before anyone has registered.
                    bool userExists = Directory.Exists(AppDomain.CurrentDomain.BaseDirectory + "/Registrations/") && Directory.GetFiles(AppDomain.CurrentDomain.BaseDirectory + "/Registrations/", "discordSteamID.txt", SearchOption.AllDirectories).Any(x => File.ReadAllLines(x).Any(s => s.EndsWith("|" + steam64ID)));
                    bool directoryExists = false;

                    directoryExists = Directory.Exists(AppDomain.CurrentDomain.BaseDirectory + "/Registrations/" + userID + "/");

                    // The caller's folder is created only when it is missing and the Steam ID is
                    // still free, so an attempt with a taken Steam ID leaves no empty folder
                    // behind.
                    if (!directoryExists && !userExists)
                    {
                        Directory.CreateDirectory(AppDomain.CurrentDomain.BaseDirectory + "/Registrations/" + userID + "/");
                    }

                    // This branch runs when the caller already has a file or the Steam ID is
                    // linked elsewhere; the else branch further down handles a first-time
                    // registration with a free Steam ID.
                    if (File.Exists(discordIDCheck) == true || userExists)
                    {
                        string[] discordFileList = File.Exists(discordIDCheck) ? File.ReadAllLines(discordIDCheck) : new string[0];

                        foreach (string s in discordFileList)
                        {
                            // Substring match on each line of the caller's own file: the
                            // 'discordID|steam64' line of any earlier registration contains the
                            // caller's ID, so an existing registration is always caught here.
                            if ((s.Contains(userID)) || (s.Contains(steam64ID)))
                            {
                                userExists = true;
                            }
                        }

                        if (userExists == true)
                        {
                            // Rejected attempts are written to the same log as successful ones,
                            // tagged FAILED, with both IDs and the username.
                            using (StreamWriter sw =
                                new StreamWriter(LogPath, true))
                            {
                                sw.WriteLine("...User attempted to register a Steam64ID " + steam64ID + " with the DiscordID of " + userID + " with the UserName of " + userName + " - FAILED - The Steam64ID already exists ...");
                            }

                            await ReplyAsync("```" + userName + "- Either your DiscordID or Steam64 ID has been registered. Transient Command Terminated.```");
                        }
                        else
                        {
                            // Reached only when the caller's file exists yet no line contains
                            // either ID; the pair and a fresh timer line are appended to what is
                            // already there.
                            using (StreamWriter sw =
                                new StreamWriter(discordIDCheck, true))
                            {
                                sw.WriteLine(userID + "|" + steam64ID);
                                sw.WriteLine("SaveAgainTime-" + nowDateTime.ToString());
                            }
                            // RegisteredSteamIDS.txt marks the Steam ID as protected: the
                            // two-argument inject refuses any ID listed here, and Del removes the
                            // entry again.
                            using (StreamWriter sw =
                                new StreamWriter(AppDomain.CurrentDomain.BaseDirectory + "/RegisteredSteamIDS.txt", true))
                            {
                                sw.WriteLine(steam64ID);
                            }

                            using (StreamWriter sw =
                                new StreamWriter(LogPath, true))
                            {
                                sw.WriteLine("DiscordID: " + userID);
                                sw.WriteLine("Discord UserName: " + userName);
                                sw.WriteLine("Discord NickName: " + nickName);
                                sw.WriteLine("Steam64ID: " + steam64ID);
                            }

                            StringBuilder sb = new StringBuilder();
                            sb.AppendLine("```DiscordID: " + userID);
                            sb.AppendLine("Discord UserName: " + userName);
                            sb.AppendLine("Discord NickName: " + nickName);
                            sb.AppendLine("Steam64ID: " + steam64ID + "```");

                            // Program.botChannelID has to resolve to a message channel; the 'as'
                            // cast yields null for any other kind of channel.
                            var channel = Context.Client.GetChannel(Program.botChannelID) as IMessageChannel;
                            await channel.SendMessageAsync(sb.ToString());


                            // When the player already has a character in the game folder, the
                            // herbivore or carnivore role is set right away from the file's second
                            // line; without that file no role is given.
                            if (File.Exists(Program.theIsleDirectory + steam64ID + ".json"))
                            {
                                string theIslePlayerDataPath = Program.theIsleDirectory + steam64ID + ".json";
                                string[] isleData = File.ReadAllLines(theIslePlayerDataPath);

                                string line = ConversionSystem.DinoType(isleData[1]);

                                if (line == "H")
                                {
                                    ulong roleID = Program.herbivoreRoleID;
                                    ulong removeID = Program.carnivoreRoleID;
                                    var dinoRole = user.Guild.GetRole(roleID);
                                    var removeRole = user.Guild.GetRole(removeID);
                                    await user.AddRoleAsync(dinoRole);
                                    await user.RemoveRoleAsync(removeRole);
                                }
                                else
                                {
                                    ulong roleID = Program.carnivoreRoleID;
                                    ulong removeID = Program.herbivoreRoleID;
                                    var dinoRole = user.Guild.GetRole(roleID);
                                    var removeRole = user.Guild.GetRole(removeID);
                                    await user.AddRoleAsync(dinoRole);
                                    await user.RemoveRoleAsync(removeRole);

                                }
                            }


                            // The counter changes in memory first and UpdateStatsFile is then
                            // called with its short code, the same pairing used for every counter
                            // in this module.
                            Program.accountsCreated++;
                            Program.UpdateStatsFile("actg");

                            await ReplyAsync("```" + userName + "- Successfully linked your Discord and Steam64ID together. Please visit #bot-help for the list of commands.```");
                        }


                    }
                    else
                    {
                        // First-time path: the new file gets exactly two lines,
                        // 'discordID|steam64' then 'SaveAgainTime-<now>', which is the layout
                        // every other command in this module reads.
                        using (StreamWriter sw =
                            new StreamWriter(discordIDCheck, true))
                        {
                            sw.WriteLine(userID + "|" + steam64ID);
                            sw.WriteLine("SaveAgainTime-" + nowDateTime.ToString());
                        }

                        using (StreamWriter sw =
                                new StreamWriter(LogPath, true))
                        {
                            sw.WriteLine("DiscordID: " + userID);
                            sw.WriteLine("Discord UserName: " + userName);
                            sw.WriteLine("Discord NickName: " + nickName);
                            sw.WriteLine("Steam64ID: " + steam64ID);
                        }

                        // File.AppendText creates RegisteredSteamIDS.txt when it is missing and
                        // appends, matching the StreamWriter append used in the other branch.
                        using (StreamWriter sw =
                                    File.AppendText(AppDomain.CurrentDomain.BaseDirectory + "/RegisteredSteamIDS.txt"))
                        {
                            sw.WriteLine(steam64ID);
                        }


                        StringBuilder sb = new StringBuilder();
                        sb.AppendLine("```DiscordID: " + userID);
                        sb.AppendLine("Discord UserName: " + userName);
                        sb.AppendLine("Discord NickName: " + nickName);
                        sb.AppendLine("Steam64ID: " + steam64ID + "```");

                        var channel = Context.Client.GetChannel(Program.botChannelID) as IMessageChannel;
                        await channel.SendMessageAsync(sb.ToString());


                        // This path doesn't read the game folder, so no role is given here even if
                        // the player already has a character on the server.
                        Program.accountsCreated++;
                        Program.UpdateStatsFile("actg");

                        await ReplyAsync("```" + userName + "- Successfully linked your Discord and Steam64ID together. Please visit #bot-help for the list of commands.```");

                    }
                    //write info to log here...
                    using (StreamWriter sw =
                        new StreamWriter(LogPath, true))
                    {
                        // This block runs after every outcome inside the not-banned branch,
                        // rejected attempts included, so a successful registration leaves these
                        // four lines in the log twice and a rejected one adds them after its
                        // FAILED line.
                        sw.WriteLine("DiscordID: " + userID);
                        sw.WriteLine("Discord UserName: " + userName);
                        sw.WriteLine("Discord NickName: " + nickName);
                        sw.WriteLine("Steam64ID: " + steam64ID);
                    }
                }
                else
                {
                    // The same ban reply wording is used by the other player commands.
                    await ReplyAsync("```" + userName + "- Your account has been banned from using the Primordial Bot as well as all information in relation to it (dino and steamID)```");
                }
            }
            else
            {
                // Dev-mode refusal shown to members without the admin role.
                await ReplyAsync("Commands are disabled while in development mode except for admins.");
            }
        }

        /// <summary>
        /// Admin-only command that sets every registered player's SaveAgainTime to now, so all of
        /// them can save or switch at once.
        /// </summary>
        [Command("rat")]
        public async Task ResetAllSaveTimers()
        {
            var m = Context.Message;
            await m.DeleteAsync();

            var user = Context.User as Discord.WebSocket.SocketGuildUser;

            var role = user.Guild.Roles.FirstOrDefault(x => x.Name == Program.adminRole);

            if (user.Roles.Contains(role))
            {
                DirectoryInfo dir = new DirectoryInfo(AppDomain.CurrentDomain.BaseDirectory + "/Registrations/");
                // Each subfolder of Registrations is read as one player; every one of them needs
                // discordSteamID.txt with at least two lines, since ReadAllLines throws on a
                // missing file and index 1 on a one-line file, and either stops the loop part-way.
                DirectoryInfo[] directories = dir.GetDirectories();
                DateTime nowTime = DateTime.Now;
                for (int i = 0; i < directories.Length; i++)
                {
                    string[] clientData = File.ReadAllLines(directories[i].FullName + "/discordSteamID.txt");
                    // Only the second line is replaced; the rewrite below writes the first two
                    // lines and nothing else, so any extra lines in the file are dropped.
                    clientData[1] = "SaveAgainTime-" + nowTime.ToString();

                    using (StreamWriter sw =
                        new StreamWriter(directories[i].FullName + "/discordSteamID.txt", false))
                    {
                        sw.WriteLine(clientData[0]);
                        sw.WriteLine(clientData[1]);
                    }
                }
            }
        }

        /// <summary>
        /// Admin-only command that does the same timer reset for one player, named by the Discord
        /// ID typed as the argument. It replies only when that ID has no registration file; a
        /// successful reset is silent.
        /// </summary>
        [Command("rpt")]
        public async Task ResetPlayerSaveTimer(string discordID)
        {
            var m = Context.Message;
            await m.DeleteAsync();

            var user = Context.User as Discord.WebSocket.SocketGuildUser;
            var role = user.Guild.Roles.FirstOrDefault(x => x.Name == Program.adminRole);

            if (user.Roles.Contains(role))
            {
                // The ID must match the registration folder name exactly as typed.
                if (File.Exists(AppDomain.CurrentDomain.BaseDirectory + "/Registrations/" + discordID + "/discordSteamID.txt"))
                {
                    string[] clientData = File.ReadAllLines(AppDomain.CurrentDomain.BaseDirectory + "/Registrations/" + discordID + "/discordSteamID.txt");
                    DateTime nowTime = DateTime.Now;
                    clientData[1] = "SaveAgainTime-" + nowTime.ToString();

                    using (StreamWriter sw =
                        new StreamWriter(AppDomain.CurrentDomain.BaseDirectory + "/Registrations/" + discordID + "/discordSteamID.txt", false))
                    {
                        sw.WriteLine(clientData[0]);
                        sw.WriteLine(clientData[1]);
                    }
                }
                else
                {
                    await ReplyAsync("A client with that discordID does not exist. Either this discordID was not registered, or they registered on a different Discord account.");
                }
            }
        }

        /// <summary>
        /// Cooldown in minutes: Save and Switch move SaveAgainTime this far ahead, Remove moves it
        /// twice this far into the past, and replies and help text quote it. Being an instance
        /// field initialised here, each module instance starts with 120.
        /// </summary>
        public int waitTime = 120; //2 hours

        /// <summary>
        /// Shows the caller how long remains until their SaveAgainTime, reading the timestamp the
        /// same way Save does but changing nothing.
        /// </summary>
        [Command("ST")]
        public async Task CheckMySaveTimer()
        {

            var user = Context.User as Discord.WebSocket.SocketGuildUser;
            string userID = user.Id.ToString();

            var role = Context.Guild.Roles.FirstOrDefault(x => x.Name == Program.adminRole);


            var m = Context.Message;
            await m.DeleteAsync();
            if (Program.devMode == false || user.Roles.Contains(role))
            {
                DateTime nowTime = DateTime.Now;
                // Defaults to now, so a caller with no registration file or no timer line sees
                // 0:0:0.
                DateTime lastSaveTime = DateTime.Now;

                string discordIDCheck = AppDomain.CurrentDomain.BaseDirectory + "/Registrations/" + userID + "/discordSteamID.txt";

                string[] discordFileList = File.Exists(discordIDCheck) ? File.ReadAllLines(discordIDCheck) : new string[0];

                foreach (string s in discordFileList)
                {
                    if (s.Contains("SaveAgainTime"))
                    {
                        // The text after the last '-' is parsed; 'SaveAgainTime-' contains one
                        // hyphen, so the stored timestamp must not contain another or only its
                        // tail reaches the parser.
                        string oldTime = s.Substring(s.LastIndexOf('-') + 1);
                        // Convert.ToDateTime parses with the current culture, the same one
                        // DateTime.ToString used when the line was written, so the pair
                        // round-trips only while that culture stays the same.
                        lastSaveTime = Convert.ToDateTime(oldTime);
                    }

                }

                StringBuilder sb = new StringBuilder();
                // Stored time minus now is positive while the cooldown runs. Example: 45 minutes
                // 30 seconds left gives Hours 0, Minutes 45 and Seconds 30, shown as [0:45:30].
                TimeSpan ts = lastSaveTime - nowTime;
                int hours = ts.Hours;
                int mins = ts.Minutes;
                int secs = ts.Seconds;

                // Once the stored time has passed every component is zero or negative, so clamping
                // each to zero shows [0:0:0]. Hours is only the hour component; whole days would
                // not appear, which doesn't matter for a 120-minute cooldown.
                if (hours < 0)
                {
                    hours = 0;
                }

                if (mins < 0)
                {
                    mins = 0;
                }

                if (secs < 0)
                {
                    secs = 0;
                }

                // No zero padding is applied, so 5 minutes 3 seconds prints as 0:5:3.
                sb.AppendLine(string.Format("{0}- You can save again in - [{1}:{2}:{3}] (Hours, Minutes and Seconds)", user.Username, hours, mins, secs));

                await ReplyAsync(sb.ToString());
            }
        }

        /// <summary>
        /// Deletes the caller's own registration folder, removes its Steam ID from
        /// RegisteredSteamIDS.txt and deletes its save folder, so the caller can register again.
        /// The live character file in the game folder is left in place.
        /// </summary>
        [Command("Del")]
        public async Task DeletePlayerAccount()
        {
            var user = Context.User as Discord.WebSocket.SocketGuildUser;

            var role = Context.Guild.Roles.FirstOrDefault(x => x.Name == Program.adminRole);

            var m = Context.Message;
            await m.DeleteAsync();

            if (user.Roles.Contains(role) | !Program.devMode)
            {

                ulong discordID = user.Id;
                string steam64ID = string.Empty;
                string discordIDCheck = AppDomain.CurrentDomain.BaseDirectory + "/Registrations/" + discordID.ToString() + "/discordSteamID.txt";

                // The folder's existence is the test, but the file inside it is read next, so the
                // folder has to contain discordSteamID.txt.
                if (Directory.Exists(AppDomain.CurrentDomain.BaseDirectory + "/Registrations/" + discordID.ToString()))
                {
                    // Read before the folder is deleted because the Steam ID needed for the later
                    // steps exists only in this file.
                    string[] fContents = File.ReadAllLines(discordIDCheck);

                    Directory.Delete(AppDomain.CurrentDomain.BaseDirectory + "/Registrations/" + discordID.ToString(), true);

                    foreach (string s in fContents)
                    {
                        // The first line containing the Discord ID is the 'discordID|steam64'
                        // line, and the text after its last '|' is the Steam ID.
                        if (s.Contains(discordID.ToString()))
                        {
                            steam64ID = s.Substring(s.LastIndexOf('|') + 1);
                            break;
                        }
                    }


                    // ReadAllLines needs RegisteredSteamIDS.txt to exist; a successful
                    // registration creates it.
                    string[] regFile = File.ReadAllLines(AppDomain.CurrentDomain.BaseDirectory + "/RegisteredSteamIDS.txt");

                    for (int i = 0; i < regFile.Length; i++)
                    {
                        // Only the first matching entry is blanked; a repeated entry later in the
                        // file stays.
                        if (regFile[i] == steam64ID)
                        {
                            regFile[i] = "";
                            break;
                        }
                    }

                    // Drops the blanked entry together with any empty lines already in the file
                    // before the list is written back.
                    regFile = regFile.Where(x => !string.IsNullOrEmpty(x)).ToArray();

                    // Append false truncates the file, so the filtered list replaces the old one.
                    using (StreamWriter sw =
                                new StreamWriter(AppDomain.CurrentDomain.BaseDirectory + "/RegisteredSteamIDS.txt", false))
                    {
                        for (int i = 0; i < regFile.Length; i++)
                        {
                            sw.WriteLine(regFile[i]);
                        }
                    }

                    string pathToPlayerSave = AppDomain.CurrentDomain.BaseDirectory + "/PlayerSaves/" + steam64ID + "/";
                    if (Directory.Exists(pathToPlayerSave))
                    {
                        Directory.Delete(pathToPlayerSave, true);
                    }

                    // The reply goes to the channel and confirms removal of the registration and
                    // save folder.
                    await ReplyAsync("Account has been deleted and all data associated with it. You may now register a new SteamID Connection if you'd like...");

                }
                else
                {
                    await ReplyAsync("There is no accounted linked to this discord, you can use the !Reg YourSteam64ID command to register an account.");
                }
            }
            else
            {
                await ReplyAsync("Commands are disabled while in development mode except for admins.");
            }
        }



        /// <summary>
        /// Copies the live game file into storage slot &lt;param&gt;.json under the player's
        /// Steam64 ID. It is guarded by the cooldown and by a rule that one character, identified
        /// by the id from GetFileID, may sit in only one slot; saving again into the slot that
        /// already holds it is allowed. On success it sets the diet role, bumps the counters and
        /// moves SaveAgainTime waitTime minutes ahead.
        /// </summary>
        [Command("Save")]
        public async Task SavePlayerSlot(string param)
        {
            var user = Context.User as Discord.WebSocket.SocketGuildUser;

            string userID = user.Id.ToString();

            var role = Context.Guild.Roles.FirstOrDefault(x => x.Name == Program.adminRole);
            var m = Context.Message;
            await m.DeleteAsync();

            if (Program.devMode == false || user.Roles.Contains(role))
            {
                long returnVal;
                // The slot must parse as a long, but the original text names the file, so '01' and
                // '1' are separate slots.
                var isCorrectID = long.TryParse(param, out returnVal);

                if (!isCorrectID)
                {
                    await ReplyAsync("```" + user.Username + "- Make sure the save slot you are entering is a number! Please try again.```");
                    return;
                }
                string steam64ID = string.Empty;

                DateTime nowTime = DateTime.Now;
                DateTime lastSaveTime = DateTime.Now;

                string discordIDCheck = AppDomain.CurrentDomain.BaseDirectory + "/Registrations/" + userID + "/discordSteamID.txt";
                bool userExists = false;

                string[] discordFileList = File.Exists(discordIDCheck) ? File.ReadAllLines(discordIDCheck) : new string[0];

                // Two kinds of line are picked out: the one containing the Discord ID gives the
                // Steam ID after its last '|', and the 'SaveAgainTime-' line gives the end of the
                // cooldown.
                foreach (string s in discordFileList)
                {
                    if (s.Contains(userID))
                    {
                        steam64ID = s.Substring(s.LastIndexOf('|') + 1);
                        userExists = true;
                    }
                    if (s.Contains("SaveAgainTime"))
                    {
                        string oldTime = s.Substring(s.LastIndexOf('-') + 1);
                        lastSaveTime = Convert.ToDateTime(oldTime);
                    }

                }


                // A banned Discord ID or a banned linked Steam ID blocks the save.
                bool isUserBanned = false;

                if (File.Exists(AppDomain.CurrentDomain.BaseDirectory + "/Bans.txt"))
                {
                    string[] readBanList = File.ReadAllLines(AppDomain.CurrentDomain.BaseDirectory + "/Bans.txt");

                    if (readBanList.Length == 0)
                    {
                        isUserBanned = false;
                    }
                    else
                    {
                        for (int i = 0; i < readBanList.Length; i++)
                        {
                            if (readBanList[i] == userID)
                            {
                                isUserBanned = true;
                            }
                            else if (readBanList[i] == steam64ID)
                            {
                                isUserBanned = true;
                            }

                        }
                    }
                }

                if (!isUserBanned)
                {
                    if (File.Exists(discordIDCheck))
                    {

                        int canSave = 0;
                        // Compare returns zero or more once the present time has reached the
                        // stored one; e.g. with a timer 30 minutes ahead it returns -1 until those
                        // minutes pass.
                        canSave = DateTime.Compare(nowTime, lastSaveTime);


                        // Both conditions are needed here; the else-if branches below report which
                        // one failed, checking registration first.
                        if ((userExists == true) && (canSave >= 0))
                        {

                            string saveDirectory = AppDomain.CurrentDomain.BaseDirectory + "/PlayerSaves/" + steam64ID + "/";

                            // Created on a player's first save so GetFiles below has a folder to
                            // list.
                            if (Directory.Exists(saveDirectory) == false)
                            {
                                Directory.CreateDirectory(saveDirectory);
                            }

                            string theIslePlayerDataPath = Program.theIsleDirectory + steam64ID + ".json";


                            if (File.Exists(theIslePlayerDataPath))
                            {
                                GetFileID gfid = new GetFileID();
                                // The id for the live file; each slot file stores its character's
                                // id on its first line as 'gfid<id>', and the slots are searched
                                // for it to learn whether this same character is already stored.
                                ulong id = gfid.FileID(theIslePlayerDataPath);

                                bool saveAlreadyExists = false;
                                bool sameSlotID = false;

                                bool terminateForLoop = false;
                                string[] fileContents = File.ReadAllLines(theIslePlayerDataPath);
                                string[] filePaths = Directory.GetFiles(saveDirectory);
                                if (filePaths.Length > 0)
                                {
                                    // Every slot file is read line by line for the id text. Any
                                    // hit sets saveAlreadyExists; a hit in the file named after
                                    // the requested slot also sets sameSlotID, and the scan ends
                                    // at the start of the next file.
                                    for (int i = 0; i < filePaths.Length; i++)
                                    {
                                        if (!terminateForLoop)
                                        {

                                            foreach (string line in File.ReadLines(filePaths[i]))
                                            {

                                                // A plain substring test over whole lines, so the id
                                                // counts wherever its digits appear in a file, not
                                                // only in the gfid header.
                                                if (line.Contains(id.ToString()))
                                                {
                                                    saveAlreadyExists = true;

                                                    string fName = Path.GetFileNameWithoutExtension(filePaths[i]);

                                                    if (fName == param)
                                                    {
                                                        sameSlotID = true;
                                                        terminateForLoop = true;
                                                    }
                                                }

                                            }
                                        }
                                        else
                                        {
                                            break;
                                        }

                                    }
                                }

                                bool continueExecution = false;

                                // Decision table: stored in the requested slot gives an overwrite;
                                // stored nowhere gives a new save; found only in other slots is
                                // refused. sameSlotID is set only together with saveAlreadyExists.
                                if (saveAlreadyExists & sameSlotID)
                                {
                                    continueExecution = true;
                                }
                                else if (!saveAlreadyExists & !sameSlotID)
                                {
                                    continueExecution = true;
                                }
                                else
                                {
                                    if (saveAlreadyExists & !sameSlotID)
                                    {
                                        // Returns right away, so a refused save changes neither
                                        // the timer nor the counters.
                                        await ReplyAsync("```A save already exists for this {SPECIFIC} dino, you can not save the same exact dino into two slots. You must grow another dino of this kind in order to save into another slot. You can still save lots of the same kind of dino, just not the same exact one. This is to prevent saving abuse with the timers.```");
                                        continueExecution = false;
                                        return;
                                    }
                                    else if (!saveAlreadyExists & sameSlotID)
                                    {
                                        continueExecution = true;
                                    }
                                }

                                if (continueExecution)
                                {
                                    // The live file's second line is what DinoType reads to choose
                                    // the role.
                                    string dType = fileContents[1];
                                    string t = ConversionSystem.DinoType(dType);

                                    if (t == "H")
                                    {
                                        ulong roleID = Program.herbivoreRoleID;
                                        ulong removeID = Program.carnivoreRoleID;
                                        var dinoRole = user.Guild.GetRole(roleID);
                                        var removeRole = user.Guild.GetRole(removeID);
                                        await user.AddRoleAsync(dinoRole);
                                        await user.RemoveRoleAsync(removeRole);
                                        // The per-group counter is bumped before the slot file is
                                        // written, and the global save counter follows after the
                                        // branch.
                                        Program.totalHerbiesSaved++;
                                        Program.UpdateStatsFile("ths");
                                    }
                                    else
                                    {
                                        ulong roleID = Program.carnivoreRoleID;
                                        ulong removeID = Program.herbivoreRoleID;
                                        var dinoRole = user.Guild.GetRole(roleID);
                                        var removeRole = user.Guild.GetRole(removeID);
                                        await user.AddRoleAsync(dinoRole);
                                        await user.RemoveRoleAsync(removeRole);

                                        Program.totalCarnivoresSaved++;
                                        Program.UpdateStatsFile("tcs");
                                    }

                                    Program.globalSavesTotal++;
                                    Program.UpdateStatsFile("gst");


                                    // Empty lines are filtered out so the slot file holds only the
                                    // header and the data lines.
                                    fileContents = fileContents.Where(x => !string.IsNullOrEmpty(x)).ToArray();
                                    // Overwrites any earlier file in this slot; the 'gfid'+id
                                    // header written first is what Load and Switch strip off and
                                    // what later saves search for.
                                    using (StreamWriter sw =
                                        new StreamWriter(saveDirectory + param + ".json", false))
                                    {
                                        sw.WriteLine("gfid" + id.ToString());
                                        for (int i = 0; i < fileContents.Length; i++)
                                        {
                                            sw.WriteLine(fileContents[i]);
                                        }

                                    }

                                    // Every line containing 'SaveAgainTime' is set to now plus
                                    // waitTime; with 120 that is two hours ahead.
                                    for (int i = 0; i < discordFileList.Length; i++)
                                    {
                                        if (discordFileList[i].Contains("SaveAgainTime"))
                                        {
                                            DateTime tn = DateTime.Now;
                                            DateTime futureTime = tn.AddMinutes(waitTime);
                                            discordFileList[i] = "SaveAgainTime-" + futureTime.ToString();
                                        }
                                    }

                                    // The whole registration file is rewritten from the edited
                                    // array, so the other lines keep their order.
                                    using (StreamWriter sw =
                                       new StreamWriter(AppDomain.CurrentDomain.BaseDirectory + "/Registrations/" + userID + "/discordSteamID.txt", false))
                                    {
                                        for (int i = 0; i < discordFileList.Length; i++)
                                        {
                                            sw.WriteLine(discordFileList[i]);
                                        }
                                    }
                                    await ReplyAsync(string.Format("```{0}- Successfully Backed up your Dinosaur! You must wait {1} minutes to do another backup.```", user.Username, waitTime));

                                }
                                else
                                {
                                    await ReplyAsync("```" + user.Username + "- Save Execution Failed: This same exact dino is already saved. If you want to save another dino like this, please grow another one and re-try. This is to prevent abuse with the save timer. Saving the exact same dino every 2 hours into a different slot. You must grow another dino like this to save another.```");
                                }

                            }
                            else
                            {
                                await ReplyAsync("```" + user.Username + "- Command Failed: (Reason) - You do not currently have a Dinosaur on the server to save.```");
                            }
                        }
                        else if (userExists == false)
                        {
                            await ReplyAsync("```" + user.Username + "- You must first register your steam64ID by typing !reg YOURSTEAM64ID```");
                        }
                        else if (canSave < 0)
                        {
                            StringBuilder sb = new StringBuilder();
                            // Same difference as the !st command but without clamping; this branch
                            // runs only while the stored time is still ahead, so all parts are
                            // zero or positive.
                            TimeSpan ts = lastSaveTime - nowTime;
                            int hours = ts.Hours;
                            int mins = ts.Minutes;
                            int secs = ts.Seconds;
                            sb.AppendLine(string.Format("```{0}- You cannot save at this time: you can save again in [{1}:{2}:{3}] (Hours, Minutes and Seconds)```", user.Username, hours, mins, secs));

                            await ReplyAsync(sb.ToString());
                        }
                    }
                    else
                    {
                        // The registration file was missing entirely, so the player is told to
                        // register.
                        await ReplyAsync("```" + user.Username + "- Your Discord isn't registered with the bot, please put !reg YourSteam64ID to link your steam ID with your Discord.```");
                    }
                }
                else
                {
                    await ReplyAsync("```" + user.Username + "- Your account has been banned from using the Primordial Bot as well as all information in relation to it (dino and steamID)```");
                }

            }
            else
            {
                await ReplyAsync("Commands are disabled while in development mode except for admins.");
            }
        }

        /// <summary>
        /// Deletes the caller's live character from the game folder and removes both diet roles.
        /// When the player has nothing in storage it also moves SaveAgainTime into the past so a
        /// new character can be saved at once. No cooldown applies to this command.
        /// </summary>
        [Command("remove")]
        public async Task RemoveDinoFromServer()
        {
            var user = Context.User as Discord.WebSocket.SocketGuildUser;

            string userID = user.Id.ToString();

            var role = Context.Guild.Roles.FirstOrDefault(x => x.Name == Program.adminRole);

            var m = Context.Message;
            await m.DeleteAsync();

            if (Program.devMode == false || user.Roles.Contains(role))
            {
                string discordIDCheck = AppDomain.CurrentDomain.BaseDirectory + "/Registrations/" + userID + "/discordSteamID.txt";


                string steam64ID = string.Empty;
                bool userExists = false;
                DateTime lastSaveTime = DateTime.Now;
                string[] discordFileList = File.Exists(discordIDCheck) ? File.ReadAllLines(discordIDCheck) : new string[0];
                foreach (string s in discordFileList)
                {
                    if (s.Contains(userID))
                    {
                        steam64ID = s.Substring(s.LastIndexOf('|') + 1);
                        userExists = true;
                    }
                    if (s.Contains("SaveAgainTime"))
                    {
                        string oldTime = s.Substring(s.LastIndexOf('-') + 1);
                        lastSaveTime = Convert.ToDateTime(oldTime);
                    }

                }


                bool isUserBanned = false;

                if (File.Exists(AppDomain.CurrentDomain.BaseDirectory + "/Bans.txt"))
                {
                    string[] readBanList = File.ReadAllLines(AppDomain.CurrentDomain.BaseDirectory + "/Bans.txt");

                    if (readBanList.Length == 0)
                    {
                        isUserBanned = false;
                    }
                    else
                    {
                        for (int i = 0; i < readBanList.Length; i++)
                        {
                            if (readBanList[i] == userID)
                            {
                                isUserBanned = true;
                            }
                            else if (readBanList[i] == steam64ID)
                            {
                                isUserBanned = true;
                            }

                        }
                    }
                }

                if (!isUserBanned)
                {
                    if (File.Exists(discordIDCheck))
                    {

                        if (userExists == true)
                        {
                            string saveDirectory = AppDomain.CurrentDomain.BaseDirectory + "/PlayerSaves/" + steam64ID + "/";

                            // Creating the folder keeps GetFiles below from failing for a player
                            // who has never saved.
                            if (Directory.Exists(saveDirectory) == false)
                            {
                                Directory.CreateDirectory(saveDirectory);
                            }

                            string theIslePlayerDataPath = Program.theIsleDirectory + steam64ID + ".json";
                            if (File.Exists(theIslePlayerDataPath))
                            {

                                List<string> filesInPath = Directory.GetFiles(saveDirectory).Select(Path.GetFileName).ToList();

                                if (filesInPath.Count == 0)
                                {
                                    for (int i = 0; i < discordFileList.Length; i++)
                                    {
                                        if (discordFileList[i].Contains("SaveAgainTime"))
                                        {
                                            DateTime t = DateTime.Now;
                                            // (waitTime * 2) * -1 is -240 minutes with the
                                            // default, so the stored time is four hours in the
                                            // past and Save's comparison passes immediately.
                                            DateTime futureTime = t.AddMinutes((waitTime * 2) * -1);
                                            discordFileList[i] = "SaveAgainTime-" + futureTime.ToString();

                                            // Sent inside the loop, so one reply goes out per
                                            // timer line; a file in the normal layout has one.
                                            await ReplyAsync("```" + user.Username + "- As you have no dino's in storage your save timers have been reset automatically for you.```");
                                        }
                                    }

                                    // Written only when storage is empty, so the timer is reset
                                    // just in that case.
                                    using (StreamWriter sw =
                                       new StreamWriter(discordIDCheck, false))
                                    {
                                        for (int i = 0; i < discordFileList.Length; i++)
                                        {
                                            sw.WriteLine(discordFileList[i]);
                                        }
                                    }
                                }



                                // The live file is deleted whether or not the timer was reset.
                                File.Delete(theIslePlayerDataPath);

                                ulong roleID = Program.herbivoreRoleID;
                                ulong removeID = Program.carnivoreRoleID;
                                var dinoRole = user.Guild.GetRole(roleID);
                                var removeRole = user.Guild.GetRole(removeID);
                                // Both diet roles are removed, leaving the member with neither
                                // until a new character is placed.
                                await user.RemoveRoleAsync(dinoRole);
                                await user.RemoveRoleAsync(removeRole);

                                await ReplyAsync("```" + user.Username + "- Character deleted on server, you can now play as another dinosaur if you log back in.```");

                            }
                            else
                            {
                                await ReplyAsync("```" + user.Username + "- You do not have a player on the server to delete. You must create one first and then safelog and try again (if that's what you want to do). Injections also over-write so there's no need to run the !Remove command if you just want to overwrite current player data with an injection or load....```");
                            }
                        }
                        else if (userExists == false)
                        {
                            await ReplyAsync("```" + user.Username + "- You must first register your steam64ID by typing !reg YOURSTEAM64ID```");
                        }
                    }
                    else
                    {
                        await ReplyAsync("```" + user.Username + "- You do not currently have a registered account. You must first run !reg YOURSTEAMID64```");
                    }
                }
                else
                {
                    await ReplyAsync("```" + user.Username + "- Your account has been banned from using the Primordial Bot as well as all information in relation to it (dino and steamID)```");
                }
            }
            else
            {
                await ReplyAsync("Commands are disabled while in development mode except for admins.");
            }
        }


        /// <summary>
        /// Replaces the live game file with a stored slot and deletes the slot, so the stored
        /// character is moved rather than copied. No cooldown is checked or set.
        /// </summary>
        [Command("Load")]
        public async Task LoadPlayerSlot(string param)
        {
            var user = Context.User as Discord.WebSocket.SocketGuildUser;
            string userID = user.Id.ToString();

            var role = Context.Guild.Roles.FirstOrDefault(x => x.Name == Program.adminRole);
            var m = Context.Message;
            await m.DeleteAsync();

            if (Program.devMode == false || user.Roles.Contains(role))
            {

                long returnVal;
                var isCorrectID = long.TryParse(param, out returnVal);

                if (!isCorrectID)
                {
                    await ReplyAsync("```" + user.Username + "- Make sure the slot you are trying to load is a number.```");
                    return;
                }

                string discordIDCheck = AppDomain.CurrentDomain.BaseDirectory + "/Registrations/" + userID + "/discordSteamID.txt";
                string steam64ID = string.Empty;
                bool userExists = false;
                string[] discordFileList = File.Exists(discordIDCheck) ? File.ReadAllLines(discordIDCheck) : new string[0];
                foreach (string s in discordFileList)
                {
                    if (s.Contains(userID))
                    {
                        steam64ID = s.Substring(s.LastIndexOf('|') + 1);
                        userExists = true;
                    }

                }



                bool isUserBanned = false;

                if (File.Exists(AppDomain.CurrentDomain.BaseDirectory + "/Bans.txt"))
                {
                    string[] readBanList = File.ReadAllLines(AppDomain.CurrentDomain.BaseDirectory + "/Bans.txt");

                    if (readBanList.Length == 0)
                    {
                        isUserBanned = false;
                    }
                    else
                    {
                        for (int i = 0; i < readBanList.Length; i++)
                        {
                            if (readBanList[i] == userID)
                            {
                                isUserBanned = true;
                            }
                            else if (readBanList[i] == steam64ID)
                            {
                                isUserBanned = true;
                            }

                        }
                    }
                }

                if (!isUserBanned)
                {
                    if (File.Exists(discordIDCheck))
                    {

                        if (userExists == true)
                        {


                            string saveDirectory = AppDomain.CurrentDomain.BaseDirectory + "/PlayerSaves/" + steam64ID + "/";

                            if (Directory.Exists(saveDirectory) == false)
                            {
                                Directory.CreateDirectory(saveDirectory);
                            }

                            bool doesExist = false;

                            // The slot file name is the slot text plus '.json', matching what Save
                            // and Switch write.
                            if (File.Exists(saveDirectory + param + ".json"))
                            {
                                doesExist = true;
                            }


                            if (doesExist)
                            {
                                string theIslePlayerDataPath = Program.theIsleDirectory + steam64ID + ".json";
                                string[] fileContentsSaved = File.ReadAllLines(saveDirectory + param + ".json");

                                // The live file is deleted before the new one is written; nothing
                                // of the replaced character is kept.
                                File.Delete(theIslePlayerDataPath);

                                // The 'gfid' header is blanked and then removed with any other
                                // empty lines, which restores the game file's own layout.
                                if (fileContentsSaved[0].Contains("gfid"))
                                {
                                    fileContentsSaved[0] = "";
                                }


                                fileContentsSaved = fileContentsSaved.Where(x => !string.IsNullOrEmpty(x)).ToArray();

                                // After filtering, the second line is the same data line DinoType
                                // receives in Save.
                                string dType = fileContentsSaved[1];
                                string t = ConversionSystem.DinoType(dType);

                                if (t == "H")
                                {
                                    ulong roleID = Program.herbivoreRoleID;
                                    ulong removeID = Program.carnivoreRoleID;
                                    var dinoRole = user.Guild.GetRole(roleID);
                                    var removeRole = user.Guild.GetRole(removeID);
                                    await user.AddRoleAsync(dinoRole);
                                    await user.RemoveRoleAsync(removeRole);


                                }
                                else
                                {
                                    ulong roleID = Program.carnivoreRoleID;
                                    ulong removeID = Program.herbivoreRoleID;
                                    var dinoRole = user.Guild.GetRole(roleID);
                                    var removeRole = user.Guild.GetRole(removeID);
                                    await user.AddRoleAsync(dinoRole);
                                    await user.RemoveRoleAsync(removeRole);

                                }

                                // Append false, and the old file is already gone, so the live file
                                // holds exactly the stored lines.
                                using (StreamWriter sw =
                                    new StreamWriter(theIslePlayerDataPath, false))
                                {
                                    for (int i = 0; i < fileContentsSaved.Length; i++)
                                    {
                                        sw.WriteLine(fileContentsSaved[i]);
                                    }
                                }

                                // The slot is deleted only after the live file has been written.
                                File.Delete(saveDirectory + param + ".json");


                                await ReplyAsync("```" + user.Username + "- Successfully Loaded your Dinosaur on slot " + param + "! You may now log back into the server.```");
                            }
                            else
                            {
                                await ReplyAsync("```" + user.Username + "- Load: Failed (Reason) - You do not have a dino in storage to load based on that ID, please run the !myslots command to see all dino's you have in storage.```");
                            }
                        }
                        else if (userExists == false)
                        {
                            await ReplyAsync("```" + user.Username + "- You must first register your steam64ID by typing !reg YOURSTEAM64ID```");
                        }
                    }
                }
                else
                {
                    await ReplyAsync("```" + user.Username + "- Your account has been banned from using the Primordial Bot as well as all information in relation to it (dino and steamID)```");
                }
            }
            else
            {
                await ReplyAsync("Commands are disabled while in development mode except for admins.");
            }
        }





        /// <summary>
        /// Exchanges the live character with a stored slot under the save cooldown. Depending on
        /// which of the two exist, it swaps them, acts as a load from storage, or stores the live
        /// character and clears it from the server; each of these three cases counts as a save and
        /// restarts the cooldown.
        /// </summary>
        [Command("switch")]
        public async Task Switch(string param)
        {

            var user = Context.User as Discord.WebSocket.SocketGuildUser;
            string userID = user.Id.ToString();

            var role = Context.Guild.Roles.FirstOrDefault(x => x.Name == Program.adminRole);
            var m = Context.Message;
            await m.DeleteAsync();


            if (Program.devMode == false || user.Roles.Contains(role))
            {

                long returnVal;
                var isCorrectID = long.TryParse(param, out returnVal);

                if (!isCorrectID)
                {
                    await ReplyAsync("```" + user.Username + "- Make sure the slot you are trying to switch too is a number.```");
                    return;
                }

                string discordIDCheck = AppDomain.CurrentDomain.BaseDirectory + "/Registrations/" + userID + "/discordSteamID.txt";

                string steam64ID = string.Empty;
                bool userExists = false;
                DateTime nowTime = DateTime.Now;
                DateTime lastSaveTime = DateTime.Now;

                string[] discordFileList = File.Exists(discordIDCheck) ? File.ReadAllLines(discordIDCheck) : new string[0];

                foreach (string s in discordFileList)
                {
                    if (s.Contains(userID))
                    {
                        steam64ID = s.Substring(s.LastIndexOf('|') + 1);
                        userExists = true;

                    }
                    if (s.Contains("SaveAgainTime"))
                    {
                        string oldTime = s.Substring(s.LastIndexOf('-') + 1);
                        lastSaveTime = Convert.ToDateTime(oldTime);
                        // The break stops reading at the timer line, so the 'discordID|steam64'
                        // line must come before it, as the registration layout puts it first.
                        break;
                    }

                }


                bool isUserBanned = false;

                if (File.Exists(AppDomain.CurrentDomain.BaseDirectory + "/Bans.txt"))
                {
                    string[] readBanList = File.ReadAllLines(AppDomain.CurrentDomain.BaseDirectory + "/Bans.txt");

                    if (readBanList.Length == 0)
                    {
                        isUserBanned = false;
                    }
                    else
                    {
                        for (int i = 0; i < readBanList.Length; i++)
                        {
                            if (readBanList[i] == userID)
                            {
                                isUserBanned = true;
                                // Unlike the other commands, this one also prints 'BANNED' to the
                                // console for each matching line.
                                Console.WriteLine("BANNED");
                            }
                            else if (readBanList[i] == steam64ID)
                            {
                                isUserBanned = true;
                                Console.WriteLine("BANNED");
                            }

                        }
                    }
                }

                if (!isUserBanned)
                {
                    if (File.Exists(discordIDCheck))
                    {

                        int canSave = 0;
                        // Same cooldown test as Save: zero or more means the stored time has been
                        // reached.
                        canSave = DateTime.Compare(nowTime, lastSaveTime);

                        if ((userExists == true) && (canSave >= 0))
                        {
                            string saveDirectory = AppDomain.CurrentDomain.BaseDirectory + "/PlayerSaves/" + steam64ID + "/";

                            if (Directory.Exists(saveDirectory) == false)
                            {
                                Directory.CreateDirectory(saveDirectory);
                            }

                            bool storageDinoExist = false;
                            bool currentDinoExist = false;
                            string theIslePlayerDataPath = Program.theIsleDirectory + steam64ID + ".json";


                            if (File.Exists(theIslePlayerDataPath))
                            {
                                currentDinoExist = true;
                            }

                            if (File.Exists(saveDirectory + param + ".json"))
                            {
                                storageDinoExist = true;
                            }


                            // Both exist: the requested slot and the live file trade places.
                            if (currentDinoExist && storageDinoExist) //both param and current exist, switch back and forth
                            {
                                string[] clientGameData = File.ReadAllLines(theIslePlayerDataPath);
                                string[] storageSlotData = File.ReadAllLines(saveDirectory + param + ".json");


                                // The requested slot is deleted first, so the duplicate search
                                // below cannot find the live character's id in it.
                                File.Delete(saveDirectory + param + ".json");


                                if (storageSlotData[0].Contains("gfid"))
                                {
                                    storageSlotData[0] = "";
                                }

                                storageSlotData = storageSlotData.Where(x => !string.IsNullOrEmpty(x)).ToArray();



                                GetFileID gfid = new GetFileID();
                                // The id is taken from the live file's path before that file is
                                // deleted a few lines down.
                                ulong id = gfid.FileID(theIslePlayerDataPath);

                                if (File.Exists(theIslePlayerDataPath))
                                {
                                    File.Delete(theIslePlayerDataPath);
                                }

                                string[] filePaths = Directory.GetFiles(saveDirectory);
                                // -100 means not found; the loop stops after the first file
                                // containing the id.
                                int indexOfIDFound = -100;
                                for (int i = 0; i < filePaths.Length; i++)
                                {
                                    if (indexOfIDFound == -100)
                                    {
                                        foreach (string line in File.ReadLines(filePaths[i]))
                                        {

                                            if (line.Contains(id.ToString()))
                                            {
                                                indexOfIDFound = i;
                                                break;
                                            }

                                        }
                                    }
                                    else
                                    {
                                        break;
                                    }

                                }
                                if (indexOfIDFound != -100)
                                {
                                    // Removing the other slot that already holds this same
                                    // character leaves one stored copy of it once the live data is
                                    // written into the requested slot.
                                    File.Delete(filePaths[indexOfIDFound]);
                                }


                                clientGameData = clientGameData.Where(x => !string.IsNullOrEmpty(x)).ToArray();
                                storageSlotData = storageSlotData.Where(x => !string.IsNullOrEmpty(x)).ToArray();


                                // The role and the group counter follow the stored character that
                                // is about to become the live one.
                                string dType = storageSlotData[1];
                                string t = ConversionSystem.DinoType(dType);

                                if (t == "H")
                                {
                                    ulong roleID = Program.herbivoreRoleID;
                                    ulong removeID = Program.carnivoreRoleID;
                                    var dinoRole = user.Guild.GetRole(roleID);
                                    var removeRole = user.Guild.GetRole(removeID);
                                    await user.AddRoleAsync(dinoRole);
                                    await user.RemoveRoleAsync(removeRole);
                                    Program.totalHerbiesSaved++;
                                    Program.UpdateStatsFile("ths");
                                }
                                else
                                {
                                    ulong roleID = Program.carnivoreRoleID;
                                    ulong removeID = Program.herbivoreRoleID;
                                    var dinoRole = user.Guild.GetRole(roleID);
                                    var removeRole = user.Guild.GetRole(removeID);
                                    await user.AddRoleAsync(dinoRole);
                                    await user.RemoveRoleAsync(removeRole);
                                    Program.totalCarnivoresSaved++;
                                    Program.UpdateStatsFile("tcs");
                                }

                                clientGameData = clientGameData.Where(x => !string.IsNullOrEmpty(x)).ToArray();
                                // The live character goes into the requested slot with a fresh
                                // gfid header, and the stored character becomes the live file
                                // below.
                                using (StreamWriter sw =
                                    new StreamWriter(saveDirectory + param + ".json", false))
                                {
                                    sw.WriteLine("gfid" + id.ToString());
                                    for (int i = 0; i < clientGameData.Length; i++)
                                    {
                                        sw.WriteLine(clientGameData[i]);
                                    }

                                }

                                using (StreamWriter sw =
                                      new StreamWriter(theIslePlayerDataPath, false))
                                {
                                    for (int i = 0; i < storageSlotData.Length; i++)
                                    {
                                        sw.WriteLine(storageSlotData[i]);
                                    }
                                }
                                Program.globalSavesTotal++;
                                Program.UpdateStatsFile("gst");

                                // Moves the cooldown waitTime minutes ahead, as Save does.
                                for (int i = 0; i < discordFileList.Length; i++)
                                {
                                    if (discordFileList[i].Contains("SaveAgainTime"))
                                    {
                                        DateTime tn = DateTime.Now;
                                        DateTime futureTime = tn.AddMinutes(waitTime);
                                        discordFileList[i] = "SaveAgainTime-" + futureTime.ToString();
                                    }
                                }

                                using (StreamWriter sw =
                                   new StreamWriter(AppDomain.CurrentDomain.BaseDirectory + "/Registrations/" + userID + "/discordSteamID.txt", false))
                                {
                                    for (int i = 0; i < discordFileList.Length; i++)
                                    {
                                        sw.WriteLine(discordFileList[i]);
                                    }
                                }

                                await ReplyAsync("```" + user.Username + "- Dino Transfer completed. Your current server dino has been moved to storage and your storage dino is now on the server.```");
                            }

                            else if (!currentDinoExist && storageDinoExist) //storage param exist only
                            {

                                // No live file exists, so this works like Load but also uses up
                                // the cooldown and counts as a save.
                                string[] storageSlotData = File.ReadAllLines(saveDirectory + param + ".json");

                                if (storageSlotData[0].Contains("gfid"))
                                {
                                    storageSlotData[0] = "";
                                }

                                storageSlotData = storageSlotData.Where(x => !string.IsNullOrEmpty(x)).ToArray();

                                string dType = storageSlotData[1];
                                string t = ConversionSystem.DinoType(dType);

                                if (t == "H")
                                {
                                    ulong roleID = Program.herbivoreRoleID;
                                    ulong removeID = Program.carnivoreRoleID;
                                    var dinoRole = user.Guild.GetRole(roleID);
                                    var removeRole = user.Guild.GetRole(removeID);
                                    await user.AddRoleAsync(dinoRole);
                                    await user.RemoveRoleAsync(removeRole);
                                    Program.totalHerbiesSaved++;
                                    Program.UpdateStatsFile("ths");
                                }
                                else
                                {
                                    ulong roleID = Program.carnivoreRoleID;
                                    ulong removeID = Program.herbivoreRoleID;
                                    var dinoRole = user.Guild.GetRole(roleID);
                                    var removeRole = user.Guild.GetRole(removeID);
                                    await user.AddRoleAsync(dinoRole);
                                    await user.RemoveRoleAsync(removeRole);
                                    Program.totalCarnivoresSaved++;
                                    Program.UpdateStatsFile("tcs");
                                }


                                using (StreamWriter sw =
                                      new StreamWriter(theIslePlayerDataPath, false))
                                {
                                    for (int i = 0; i < storageSlotData.Length; i++)
                                    {
                                        sw.WriteLine(storageSlotData[i]);
                                    }
                                }

                                // The slot is deleted after the live file has been written.
                                File.Delete(saveDirectory + param + ".json");
                                Program.globalSavesTotal++;
                                Program.UpdateStatsFile("gst");

                                for (int i = 0; i < discordFileList.Length; i++)
                                {
                                    if (discordFileList[i].Contains("SaveAgainTime"))
                                    {
                                        DateTime tn = DateTime.Now;
                                        DateTime futureTime = tn.AddMinutes(waitTime);
                                        discordFileList[i] = "SaveAgainTime-" + futureTime.ToString();
                                    }
                                }
                                using (StreamWriter sw =
                                       new StreamWriter(AppDomain.CurrentDomain.BaseDirectory + "/Registrations/" + userID + "/discordSteamID.txt", false))
                                {
                                    for (int i = 0; i < discordFileList.Length; i++)
                                    {
                                        sw.WriteLine(discordFileList[i]);
                                    }
                                }

                                await ReplyAsync("```" + user.Username + "- Moved storage dino from slot-" + param + "- into the game. Caution - this acts as typical (!Load) command, as you didn't have a dino in the server at the time, so you essentially just used the !Load command and removed dino from storage.```");
                            }
                            else if (currentDinoExist && !storageDinoExist) //current server dino only
                            {
                                // Only the live character exists: it is stored in the requested
                                // empty slot and removed from the server, leaving the player free
                                // to start a new character.
                                string[] clientGameData = File.ReadAllLines(theIslePlayerDataPath);

                                GetFileID gfid = new GetFileID();
                                ulong id = gfid.FileID(theIslePlayerDataPath);

                                // Any other slot already holding this character is found and
                                // removed, as in the swap case, so the character ends up stored
                                // once.
                                string[] filePaths = Directory.GetFiles(saveDirectory);
                                int indexOfIDFound = -100;
                                for (int i = 0; i < filePaths.Length; i++)
                                {
                                    if (indexOfIDFound == -100)
                                    {
                                        foreach (string line in File.ReadLines(filePaths[i]))
                                        {

                                            if (line.Contains(id.ToString()))
                                            {
                                                indexOfIDFound = i;
                                                break;
                                            }

                                        }
                                    }
                                    else
                                    {
                                        break;
                                    }

                                }

                                if (indexOfIDFound != -100)
                                {
                                    File.Delete(filePaths[indexOfIDFound]);
                                }

                                ulong roleID = Program.herbivoreRoleID;
                                ulong removeID = Program.carnivoreRoleID;
                                var dinoRole = user.Guild.GetRole(roleID);
                                var removeRole = user.Guild.GetRole(removeID);
                                // With no live character left, both diet roles are removed.
                                await user.RemoveRoleAsync(dinoRole);
                                await user.RemoveRoleAsync(removeRole);

                                using (StreamWriter sw =
                                        new StreamWriter(saveDirectory + param + ".json", false))
                                {
                                    sw.WriteLine("gfid" + id.ToString());
                                    for (int i = 0; i < clientGameData.Length; i++)
                                    {
                                        sw.WriteLine(clientGameData[i]);
                                    }

                                }

                                // Deleted only after the slot file has been written.
                                File.Delete(theIslePlayerDataPath);

                                // clientGameData is the unfiltered file here, so this is the
                                // file's own second line.
                                string dType = clientGameData[1];
                                string t = ConversionSystem.DinoType(dType);

                                if (t == "H")
                                {
                                    Program.totalHerbiesSaved++;
                                    Program.UpdateStatsFile("ths");
                                }
                                else
                                {
                                    Program.totalCarnivoresSaved++;
                                    Program.UpdateStatsFile("tcs");
                                }

                                Program.globalSavesTotal++;
                                Program.UpdateStatsFile("gst");

                                for (int i = 0; i < discordFileList.Length; i++)
                                {
                                    if (discordFileList[i].Contains("SaveAgainTime"))
                                    {
                                        DateTime tn = DateTime.Now;
                                        DateTime futureTime = tn.AddMinutes(waitTime);
                                        discordFileList[i] = "SaveAgainTime-" + futureTime.ToString();
                                    }
                                }

                                using (StreamWriter sw =
                                       new StreamWriter(AppDomain.CurrentDomain.BaseDirectory + "/Registrations/" + userID + "/discordSteamID.txt", false))
                                {
                                    for (int i = 0; i < discordFileList.Length; i++)
                                    {
                                        sw.WriteLine(discordFileList[i]);
                                    }
                                }



                                await ReplyAsync(string.Format("```{0}- Your dino is now in storage in storage slot [{1}]. But since you didn't have a a dino in storage you can now start a new dino in the game and switch back to your storage dino in {2} minutes.```", user.Username, param, waitTime));
                            }
                            else if (storageDinoExist == false && currentDinoExist == false) //neither param nor current dino exist
                            {

                                // Nothing to switch; no file, timer or counter changes.
                                await ReplyAsync("```" + user.Username + "- You have neither a dino in the storage slot " + param + " nor on the server, you MUST have at least a dino on the server to use this command. Using a Switch command to a slot that doesn't exist will essentially save your dino and clear it out of the server so you can start a new dino.```");

                            }


                        }
                        else if (userExists == false)
                        {
                            await ReplyAsync("```" + user.Username + "- You must first register your steam64ID by typing !reg YOURSTEAM64ID```");
                        }
                        else if (canSave < 0)
                        {
                            StringBuilder sb = new StringBuilder();
                            TimeSpan ts = lastSaveTime - nowTime;
                            int hours = ts.Hours;
                            int mins = ts.Minutes;
                            int secs = ts.Seconds;
                            sb.AppendLine(string.Format("```{0}- You cannot save at this time: you can save again in [{1}:{2}:{3}] (Hours, Minutes and Seconds)```", user.Username, hours, mins, secs));

                            await ReplyAsync(sb.ToString());
                        }
                    }
                    else
                    {
                        await ReplyAsync("```" + user.Username + "- You must first register your steam64ID by typing !reg YOURSTEAM64ID```");
                    }
                }
                else
                {
                    await ReplyAsync("```" + user.Username + "- Your account has been banned from using the Primordial Bot as well as all information in relation to it (dino's and steamID)```");
                }

            }
            else
            {
                await ReplyAsync("Commands are disabled while in development mode except for admins.");
            }

        }

        /// <summary>
        /// Sets the caller's cooldown back to now, allowed only when the player has neither a live
        /// character nor any stored slot.
        /// </summary>
        [Command("Reset")]
        public async Task Reset()
        {
            var user = Context.User as Discord.WebSocket.SocketGuildUser;

            string userID = user.Id.ToString();

            var role = Context.Guild.Roles.FirstOrDefault(x => x.Name == Program.adminRole);
            var m = Context.Message;
            await m.DeleteAsync();

            if (Program.devMode == false || user.Roles.Contains(role))
            {


                string discordIDCheck = AppDomain.CurrentDomain.BaseDirectory + "/Registrations/" + userID + "/discordSteamID.txt";

                string steam64ID = string.Empty;
                bool userExists = false;

                string[] discordFileList = File.Exists(discordIDCheck) ? File.ReadAllLines(discordIDCheck) : new string[0];

                foreach (string s in discordFileList)
                {
                    if (s.Contains(userID))
                    {
                        steam64ID = s.Substring(s.LastIndexOf('|') + 1);
                        userExists = true;

                    }


                }

                bool isUserBanned = false;

                if (File.Exists(AppDomain.CurrentDomain.BaseDirectory + "/Bans.txt"))
                {
                    string[] readBanList = File.ReadAllLines(AppDomain.CurrentDomain.BaseDirectory + "/Bans.txt");

                    if (readBanList.Length == 0)
                    {
                        isUserBanned = false;
                    }
                    else
                    {
                        for (int i = 0; i < readBanList.Length; i++)
                        {
                            if (readBanList[i] == userID)
                            {
                                isUserBanned = true;
                            }
                            else if (readBanList[i] == steam64ID)
                            {
                                isUserBanned = true;
                            }

                        }
                    }
                }

                if (userExists && !isUserBanned)
                {

                    bool storageDinoExist = false;
                    bool currentDinoExist = false;
                    string theIslePlayerDataPath = Program.theIsleDirectory + steam64ID + ".json";

                    string saveDirectory = AppDomain.CurrentDomain.BaseDirectory + "/PlayerSaves/" + steam64ID + "/";

                    // A missing save folder counts as no stored slots.
                    List<string> filesInPath = Directory.Exists(saveDirectory) ? Directory.GetFiles(saveDirectory).Select(Path.GetFileName).ToList() : new List<string>();

                    if (filesInPath.Count > 0)
                    {
                        storageDinoExist = true;
                    }

                    if (File.Exists(theIslePlayerDataPath))
                    {
                        currentDinoExist = true;
                    }


                    // Both must be absent; a live character or any slot file makes the reset fail.
                    if (!currentDinoExist && !storageDinoExist)
                    {
                        // Rewrites the file in the two-line layout, keeping both IDs and setting
                        // the timer to now.
                        using (StreamWriter sw =
                                new StreamWriter(discordIDCheck, false))
                        {
                            sw.WriteLine(userID + "|" + steam64ID);
                            sw.WriteLine("SaveAgainTime-" + DateTime.Now.ToString());
                        }

                        await ReplyAsync("```" + user.Username + "- Success! You have reset your account. You may now save a character when you'd like.```");

                    }
                    else
                    {
                        await ReplyAsync("```" + user.Username + "- Command Result FAILED: (Reason) - You have at least one dino in storage and a maybe even a dino on the game. To prevent abuse - a player must not have a dino at all to reset their save timers.```");

                    }
                }
                else if (isUserBanned)
                {
                    await ReplyAsync("```" + user.Username + "- Your account has been banned from using the Primordial Bot as well as all information in relation to it (dino and steamID)```");
                }
            }
            else
            {
                await ReplyAsync("Commands are disabled while in development mode except for admins.");
            }
        }


        /// <summary>
        /// Injects a character for a Steam64 ID given as the first argument, provided that ID is
        /// not listed in RegisteredSteamIDS.txt; the caller needs no registration. An existing live
        /// file is rewritten with the chosen class, a growth value from GrowthRates.txt and fixed
        /// vitals; without one, a new file is built from InjectionTemplate.txt with a random spawn.
        /// </summary>
        [Command("inject")]
        public async Task Inject(string param, string paramTwo)
        {
            var user = Context.User as Discord.WebSocket.SocketGuildUser;

            string userID = user.Id.ToString();

            var role = Context.Guild.Roles.FirstOrDefault(x => x.Name == Program.adminRole);
            var m = Context.Message;
            await m.DeleteAsync();

            if (Program.devMode == false || user.Roles.Contains(role))
            {
                string userName = user.Username;
                string nickName = user.Nickname;


                bool registeredIDExists = false;
                long returnVal;
                var isCorrectID = long.TryParse(param, out returnVal);

                if (!isCorrectID)
                {
                    await ReplyAsync("```" + user.Username + "- You are not using the proper ID. Don't use the SteamID, SteamID3, only use the SteamID64```");
                    return;
                }
                if (param.Length != 17)
                {
                    await ReplyAsync(string.Format("{0}- The ID you sent is not the correct length. It must be 17 digits long. The size of the ID you sent was {1}", user.Username, param.Length));
                    return;
                }




                bool isUserBanned = false;

                if (File.Exists(AppDomain.CurrentDomain.BaseDirectory + "/Bans.txt"))
                {
                    string[] readBanList = File.ReadAllLines(AppDomain.CurrentDomain.BaseDirectory + "/Bans.txt");

                    if (readBanList.Length == 0)
                    {
                        isUserBanned = false;
                    }
                    else
                    {
                        for (int i = 0; i < readBanList.Length; i++)
                        {
                            // The ban check uses the Steam ID typed as the argument, alongside the
                            // caller's Discord ID.
                            if (readBanList[i] == userID)
                            {
                                isUserBanned = true;
                            }
                            else if (readBanList[i] == param)
                            {
                                isUserBanned = true;
                            }
                        }
                    }


                }

                if (!isUserBanned)
                {
                    // RegisteredSteamIDS.txt must exist; any ID listed there is protected from
                    // this form of the command.
                    string[] steamIDs = File.ReadAllLines(AppDomain.CurrentDomain.BaseDirectory + "/RegisteredSteamIDS.txt");
                    if (steamIDs.Length != 0)
                    {
                        for (int i = 0; i < steamIDs.Length; i++)
                        {
                            if (steamIDs[i] == param)
                            {
                                registeredIDExists = true;
                                break;
                            }
                        }
                    }
                    else
                    {
                        registeredIDExists = false;
                    }



                    if (!registeredIDExists)
                    {
                        // Only the first letter is upper-cased, so 'spino' and 'Spino' match below
                        // while 'SPINO' does not.
                        paramTwo = char.ToUpper(paramTwo[0]) + paramTwo.Substring(1);

                        // origParam keeps the short name used to look up GrowthRates.txt; paramTwo
                        // becomes the class written into the file.
                        string origParam = paramTwo;


                        bool properParam = false;
                        // Names missing from this switch leave properParam false and this overload
                        // then sends no reply. Most names gain a 'Juv' suffix, four are written
                        // unchanged, and 'Herrera' also changes its growth lookup key to 'Herra'.
                        switch (paramTwo)
                        {
                            case "Ava":
                                paramTwo = "AvaJuv"; properParam = true;
                                break;
                            case "Anky":
                                paramTwo = "AnkyJuv"; properParam = true;
                                break;
                            case "Shant":
                                paramTwo = "ShantJuv"; properParam = true;
                                break;
                            case "Stego":
                                paramTwo = "StegoJuv"; properParam = true;
                                break;
                            case "Theri":
                                paramTwo = "TheriJuv"; properParam = true;
                                break;
                            case "Acro":
                                paramTwo = "AcroJuv"; properParam = true;
                                break;
                            case "Bary":
                                paramTwo = "BaryJuv"; properParam = true;
                                break;
                            case "Herrera":
                                paramTwo = "HerreraJuv"; origParam = "Herra"; properParam = true;
                                break;
                            case "Spino":
                                paramTwo = "SpinoJuv"; properParam = true;
                                break;
                            case "Albert":
                                properParam = true;
                                break;
                            case "Velo":
                                properParam = true;
                                break;
                            case "Oro":
                                properParam = true;
                                break;
                            case "Taco":
                                properParam = true;
                                break;
                            case "Austro":
                                paramTwo = "AustroJuv"; properParam = true;
                                break;
                        }


                        if (properParam)
                        {
                            // Read once and used by both branches below.
                            string[] growthRates = File.ReadAllLines(AppDomain.CurrentDomain.BaseDirectory + "/GrowthRates.txt");
                            bool dinoOnServer = false;

                            string theIslePlayerDataPath = Program.theIsleDirectory + param + ".json";
                            if (File.Exists(theIslePlayerDataPath))
                            {
                                dinoOnServer = true;
                            }

                            if (dinoOnServer)
                            {
                                string[] saveData = File.ReadAllLines(theIslePlayerDataPath);
                                List<string> sb = new List<string>();
                                string finalVal = "";

                                for (int i = 0; i < saveData.Length; i++)
                                {
                                    // Each line is tested by substring in the order below and the
                                    // first match decides; lines matching none are kept as they
                                    // are.
                                    finalVal = saveData[i];

                                    if (finalVal.Contains("CharacterClass"))
                                    {
                                        finalVal = "    \"CharacterClass\": \"" + paramTwo + "\",";
                                    }
                                    else if (finalVal.Contains("Growth"))
                                    {
                                        foreach (string s in growthRates)
                                        {
                                            // The first GrowthRates.txt line containing the short
                                            // name supplies the text after its last ':'; e.g. a
                                            // line 'Acro:0.3' would give '0.3'. When no line
                                            // matches, the Growth line keeps its original text.
                                            if (s.Contains(origParam))
                                            {
                                                string val = s.Substring(s.LastIndexOf(':') + 1);
                                                finalVal = "    \"Growth\": \"" + val + "\",";
                                                break;
                                            }
                                        }
                                    }
                                    else if (finalVal.Contains("Gender"))
                                    {
                                        Random rnd = new Random();
                                        // Next(0, 100) returns 0 to 99; values under 49 write
                                        // false and values over 49 write true.
                                        int rndGender = rnd.Next(0, 100);

                                        if (rndGender < 49)
                                        {
                                            finalVal = "    \"bGender\": false,";
                                        }
                                        else if (rndGender > 49)
                                        {
                                            finalVal = "    \"bGender\": true,";
                                        }
                                    }
                                    else if (finalVal.Contains("Hunger"))
                                    {
                                        // Hunger, thirst, stamina and health are each written as
                                        // the fixed text 9999.
                                        finalVal = "    \"Hunger\": \"9999\",";
                                    }
                                    else if (finalVal.Contains("Thirst"))
                                    {
                                        finalVal = "    \"Thirst\": \"9999\",";
                                    }
                                    else if (finalVal.Contains("Stamina"))
                                    {
                                        finalVal = "    \"Stamina\": \"9999\",";
                                    }
                                    else if (finalVal.Contains("Health"))
                                    {
                                        finalVal = "    \"Health\": \"9999\",";
                                    }
                                    else if (finalVal.Contains("UnlockedCharacters"))
                                    {
                                        finalVal = "    \"UnlockedCharacters\": \"" + paramTwo + "\",";
                                    }

                                    // Tested after the chain, so it also applies to a line already
                                    // rewritten; Replace removes every comma in the line, not just
                                    // a trailing one.
                                    if (finalVal.Contains("SkinPaletteVariation"))
                                    {
                                        if (finalVal.Contains(","))
                                        {
                                            finalVal = finalVal.Replace(",", "");
                                        }
                                    }

                                    // Lines containing SkinPaletteSection are left out of the new
                                    // file.
                                    if (!finalVal.Contains("SkinPaletteSection"))
                                    {
                                        sb.Add(finalVal);
                                    }




                                }

                                // The old file is deleted and a fresh one written from the
                                // collected lines.
                                File.Delete(theIslePlayerDataPath);

                                // DinoType receives the final class name here rather than a line
                                // from a file.
                                string t = ConversionSystem.DinoType(paramTwo);

                                if (t == "H")
                                {
                                    ulong roleID = Program.herbivoreRoleID;
                                    ulong removeID = Program.carnivoreRoleID;
                                    var dinoRole = user.Guild.GetRole(roleID);
                                    var removeRole = user.Guild.GetRole(removeID);
                                    await user.AddRoleAsync(dinoRole);
                                    await user.RemoveRoleAsync(removeRole);


                                }
                                else
                                {
                                    ulong roleID = Program.carnivoreRoleID;
                                    ulong removeID = Program.herbivoreRoleID;
                                    var dinoRole = user.Guild.GetRole(roleID);
                                    var removeRole = user.Guild.GetRole(removeID);
                                    await user.AddRoleAsync(dinoRole);
                                    await user.RemoveRoleAsync(removeRole);

                                }

                                using (StreamWriter sw =
                                    new StreamWriter(theIslePlayerDataPath, false))
                                {
                                    for (int i = 0; i < sb.Count; i++)
                                    {
                                        sw.WriteLine(sb[i]);
                                    }
                                }

                                StringBuilder sbl = new StringBuilder();
                                sbl.AppendLine("```DiscordID: " + userID + " : Non-Protected Account Injection");
                                sbl.AppendLine("Discord UserName: " + userName);
                                sbl.AppendLine("Discord NickName: " + nickName);
                                sbl.AppendLine("Steam64ID: " + param + "```");

                                // Alt-account injections are announced in the bot channel with the
                                // caller's Discord details and the target Steam ID.
                                var channel = Context.Client.GetChannel(Program.botChannelID) as IMessageChannel;
                                await channel.SendMessageAsync(sbl.ToString());

                                Program.totalAltInjections++;
                                Program.UpdateStatsFile("tai");
                                await ReplyAsync("```" + userName + "- your Dino " + paramTwo + " has been injected into the server. You may now join the server and play!```");

                            }
                            else if (!dinoOnServer)
                            {
                                List<string> sb = new List<string>();
                                string finalVal = "";

                                // The template and both spawn lists are read from the base
                                // directory.
                                string[] templateData = File.ReadAllLines(AppDomain.CurrentDomain.BaseDirectory + "/InjectionTemplate.txt");
                                string[] spawnPositions = File.ReadAllLines(AppDomain.CurrentDomain.BaseDirectory + "/InjectionSpawnPoints.txt");
                                string[] spawnRotations = File.ReadAllLines(AppDomain.CurrentDomain.BaseDirectory + "/InjectionSpawnPointRotations.txt");

                                Random r = new Random();
                                // One index picks both a position line and its rotation line, so
                                // the two files must list the same spawns in the same order, with
                                // the rotation file at least as long.
                                int rndIndex = r.Next(0, spawnPositions.Length);

                                string spawnPoint = spawnPositions[rndIndex];
                                string spawnRot = spawnRotations[rndIndex];

                                for (int i = 0; i < templateData.Length; i++)
                                {
                                    finalVal = templateData[i];

                                    if (finalVal.Contains("CharacterClass"))
                                    {
                                        finalVal = "    \"CharacterClass\": \"" + paramTwo + "\",";
                                    }
                                    else if (finalVal.Contains("Growth"))
                                    {
                                        foreach (string s in growthRates)
                                        {
                                            if (s.Contains(origParam))
                                            {
                                                string val = s.Substring(s.LastIndexOf(':') + 1);
                                                finalVal = "    \"Growth\": \"" + val + "\",";
                                                break;
                                            }
                                        }
                                    }
                                    else if (finalVal.Contains("Location_Thenyaw"))
                                    {
                                        // The template's location line is replaced wholesale by
                                        // the chosen spawn line.
                                        finalVal = spawnPoint;
                                    }
                                    else if (finalVal.Contains("Rotation_Thenyaw"))
                                    {
                                        // Any runs the test once per character, but the test
                                        // ignores the character, so the result is whether the line
                                        // is non-empty and contains 'Camera'; camera rotation
                                        // lines keep their template text.
                                        bool containsCamera = finalVal.Any(word => finalVal.Contains("Camera"));
                                        if (!containsCamera)
                                        {
                                            finalVal = spawnRot;
                                        }
                                    }
                                    else if (finalVal.Contains("Gender"))
                                    {
                                        Random rnd = new Random();
                                        int rndGender = rnd.Next(0, 100);

                                        if (rndGender < 49)
                                        {
                                            finalVal = "    \"bGender\": false,";
                                        }
                                        else if (rndGender > 49)
                                        {
                                            finalVal = "    \"bGender\": true,";
                                        }
                                    }
                                    else if (finalVal.Contains("Hunger"))
                                    {
                                        finalVal = "    \"Hunger\": \"9999\",";
                                    }
                                    else if (finalVal.Contains("Thirst"))
                                    {
                                        finalVal = "    \"Thirst\": \"9999\",";
                                    }
                                    else if (finalVal.Contains("Stamina"))
                                    {
                                        finalVal = "    \"Stamina\": \"9999\",";
                                    }
                                    else if (finalVal.Contains("Health"))
                                    {
                                        finalVal = "    \"Health\": \"9999\",";
                                    }
                                    else if (finalVal.Contains("UnlockedCharacters"))
                                    {
                                        finalVal = "    \"UnlockedCharacters\": \"" + paramTwo + "\",";
                                    }


                                    if (finalVal.Contains("SkinPaletteVariation"))
                                    {
                                        if (finalVal.Contains(","))
                                        {
                                            finalVal = finalVal.Replace(",", "");
                                        }
                                    }

                                    if (!finalVal.Contains("SkinPaletteSection"))
                                    {
                                        sb.Add(finalVal);
                                    }
                                }

                                // No live file exists on this branch; File.Delete does nothing
                                // when the file is missing.
                                File.Delete(theIslePlayerDataPath);

                                string t = ConversionSystem.DinoType(paramTwo);

                                if (t == "H")
                                {
                                    ulong roleID = Program.herbivoreRoleID;
                                    ulong removeID = Program.carnivoreRoleID;
                                    var dinoRole = user.Guild.GetRole(roleID);
                                    var removeRole = user.Guild.GetRole(removeID);
                                    await user.AddRoleAsync(dinoRole);
                                    await user.RemoveRoleAsync(removeRole);
                                }
                                else
                                {
                                    ulong roleID = Program.carnivoreRoleID;
                                    ulong removeID = Program.herbivoreRoleID;
                                    var dinoRole = user.Guild.GetRole(roleID);
                                    var removeRole = user.Guild.GetRole(removeID);
                                    await user.AddRoleAsync(dinoRole);
                                    await user.RemoveRoleAsync(removeRole);
                                }


                                using (StreamWriter sw =
                                    new StreamWriter(theIslePlayerDataPath, false))
                                {
                                    for (int i = 0; i < sb.Count; i++)
                                    {
                                        sw.WriteLine(sb[i]);
                                    }
                                }

                                StringBuilder sbl = new StringBuilder();
                                sbl.AppendLine("```DiscordID: " + userID + " : Non-Protected Account Injection");
                                sbl.AppendLine("Discord UserName: " + userName);
                                sbl.AppendLine("Discord NickName: " + nickName);
                                sbl.AppendLine("Steam64ID: " + param + "```");

                                var channel = Context.Client.GetChannel(Program.botChannelID) as IMessageChannel;
                                await channel.SendMessageAsync(sbl.ToString());

                                // Counted as an alt injection, separately from registered
                                // injections.
                                Program.totalAltInjections++;
                                Program.UpdateStatsFile("tai");
                                await ReplyAsync("```" + userName + "- your Dino " + paramTwo + " has been injected into the server. You may now join the server and play!```");
                            }
                        }
                    }
                    else
                    {
                        await ReplyAsync("```" + userName + "- you can not inject a dino into a protected account. If this is your steamID and if it is registerd with the bot, try doing !Inject DinoName instead. This current command is for people who can't use the Save/Loading system with alt accounts not registered with the bot.```");
                    }
                }
            }
            else
            {
                await ReplyAsync("Commands are disabled while in development mode except for admins.");
            }
        }

        /// <summary>
        /// Injects a character for the caller's own registered Steam ID, read from their
        /// registration file. The line edits match the two-argument form; this one bumps
        /// totalInjections instead of totalAltInjections and posts no channel announcement.
        /// </summary>
        [Command("inject")]
        public async Task Inject(string param)
        {
            var user = Context.User as Discord.WebSocket.SocketGuildUser;

            string userID = user.Id.ToString();

            var role = Context.Guild.Roles.FirstOrDefault(x => x.Name == Program.adminRole);
            var m = Context.Message;

            await m.DeleteAsync();

            if (Program.devMode == false || user.Roles.Contains(role))
            {
                string steam64ID = string.Empty;
                bool userExists = false;

                string discordIDCheck = AppDomain.CurrentDomain.BaseDirectory + "/Registrations/" + userID + "/discordSteamID.txt";

                if (File.Exists(discordIDCheck))
                {
                    string[] discordFileList = File.ReadAllLines(discordIDCheck);

                    foreach (string s in discordFileList)
                    {
                        if (s.Contains(userID))
                        {
                            steam64ID = s.Substring(s.LastIndexOf('|') + 1);
                            userExists = true;
                            // Stops at the first line containing the Discord ID, which in the
                            // registration layout is the first line.
                            break;
                        }

                    }
                }

                bool isUserBanned = false;

                if (File.Exists(AppDomain.CurrentDomain.BaseDirectory + "/Bans.txt"))
                {
                    string[] readBanList = File.ReadAllLines(AppDomain.CurrentDomain.BaseDirectory + "/Bans.txt");

                    if (readBanList.Length == 0)
                    {
                        isUserBanned = false;
                    }
                    else
                    {
                        for (int i = 0; i < readBanList.Length; i++)
                        {
                            if (readBanList[i] == userID)
                            {
                                isUserBanned = true;
                            }
                            else if (readBanList[i] == steam64ID)
                            {
                                isUserBanned = true;
                            }

                        }
                    }
                }

                if (!isUserBanned)
                {
                    // Same first-letter capitalisation and name mapping as the two-argument form.
                    param = char.ToUpper(param[0]) + param.Substring(1);
                    string origParam = param;

                    bool properParam = false;
                    switch (param)
                    {
                        case "Ava":
                            param = "AvaJuv"; properParam = true;
                            break;
                        case "Anky":
                            param = "AnkyJuv"; properParam = true;
                            break;
                        case "Shant":
                            param = "ShantJuv"; properParam = true;
                            break;
                        case "Stego":
                            param = "StegoJuv"; properParam = true;
                            break;
                        case "Theri":
                            param = "TheriJuv"; properParam = true;
                            break;
                        case "Acro":
                            param = "AcroJuv"; properParam = true;
                            break;
                        case "Bary":
                            param = "BaryJuv"; properParam = true;
                            break;
                        case "Herrera":
                            param = "HerreraJuv"; origParam = "Herra"; properParam = true;
                            break;
                        case "Spino":
                            param = "SpinoJuv"; properParam = true;
                            break;
                        case "Albert":
                            properParam = true;
                            break;
                        case "Velo":
                            properParam = true;
                            break;
                        case "Oro":
                            properParam = true;
                            break;
                        case "Taco":
                            properParam = true;
                            break;
                        case "Austro":
                            param = "AustroJuv"; properParam = true;
                            break;
                    }



                    /*
                     * Only the dino's listed in the switch above can be injected.
                     * Default characters cannot be injected.
                     */
                    if (properParam)
                    {
                        string[] growthRates = File.ReadAllLines(AppDomain.CurrentDomain.BaseDirectory + "/GrowthRates.txt");
                        bool dinoOnServer = false;

                        // Only callers with a registration file reach the injection branches.
                        if (File.Exists(discordIDCheck))
                        {
                            string theIslePlayerDataPath = Program.theIsleDirectory + steam64ID + ".json";

                            if (File.Exists(theIslePlayerDataPath))
                            {
                                dinoOnServer = true;
                            }

                            // Existing character: its file is edited line by line, keeping its
                            // position and every field not rewritten below.
                            if (userExists && dinoOnServer)
                            {
                                string[] saveData = File.ReadAllLines(theIslePlayerDataPath);
                                List<string> sb = new List<string>();
                                string finalVal = "";

                                for (int i = 0; i < saveData.Length; i++)
                                {
                                    finalVal = saveData[i];

                                    if (finalVal.Contains("CharacterClass"))
                                    {
                                        finalVal = "    \"CharacterClass\": \"" + param + "\",";
                                    }
                                    else if (finalVal.Contains("Growth"))
                                    {
                                        foreach (string s in growthRates)
                                        {
                                            if (s.Contains(origParam))
                                            {
                                                string val = s.Substring(s.LastIndexOf(':') + 1);
                                                finalVal = "    \"Growth\": \"" + val + "\",";
                                                break;
                                            }
                                        }

                                    }
                                    else if (finalVal.Contains("Gender"))
                                    {
                                        Random rnd = new Random();
                                        int rndGender = rnd.Next(0, 100);

                                        if (rndGender < 49)
                                        {
                                            finalVal = "    \"bGender\": false,";
                                        }
                                        else if (rndGender > 49)
                                        {
                                            finalVal = "    \"bGender\": true,";
                                        }
                                    }
                                    else if (finalVal.Contains("Hunger"))
                                    {
                                        finalVal = "    \"Hunger\": \"9999\",";
                                    }
                                    else if (finalVal.Contains("Thirst"))
                                    {
                                        finalVal = "    \"Thirst\": \"9999\",";
                                    }
                                    else if (finalVal.Contains("Stamina"))
                                    {
                                        finalVal = "    \"Stamina\": \"9999\",";
                                    }
                                    else if (finalVal.Contains("Health"))
                                    {
                                        finalVal = "    \"Health\": \"9999\",";
                                    }
                                    else if (finalVal.Contains("UnlockedCharacters"))
                                    {
                                        finalVal = "    \"UnlockedCharacters\": \"" + param + "\",";
                                    }

                                    if (finalVal.Contains("SkinPaletteVariation"))
                                    {
                                        if (finalVal.Contains(","))
                                        {
                                            finalVal = finalVal.Replace(",", "");
                                        }
                                    }

                                    if (!finalVal.Contains("SkinPaletteSection"))
                                    {
                                        sb.Add(finalVal);
                                    }

                                }

                                File.Delete(theIslePlayerDataPath);

                                string t = ConversionSystem.DinoType(param);

                                if (t == "H")
                                {
                                    ulong roleID = Program.herbivoreRoleID;
                                    ulong removeID = Program.carnivoreRoleID;
                                    var dinoRole = user.Guild.GetRole(roleID);
                                    var removeRole = user.Guild.GetRole(removeID);
                                    await user.AddRoleAsync(dinoRole);
                                    await user.RemoveRoleAsync(removeRole);


                                }
                                else
                                {
                                    ulong roleID = Program.carnivoreRoleID;
                                    ulong removeID = Program.herbivoreRoleID;
                                    var dinoRole = user.Guild.GetRole(roleID);
                                    var removeRole = user.Guild.GetRole(removeID);
                                    await user.AddRoleAsync(dinoRole);
                                    await user.RemoveRoleAsync(removeRole);

                                }


                                using (StreamWriter sw =
                                    new StreamWriter(theIslePlayerDataPath, false))
                                {
                                    for (int i = 0; i < sb.Count; i++)
                                    {
                                        sw.WriteLine(sb[i]);
                                    }
                                }

                                Program.totalInjections++;
                                Program.UpdateStatsFile("tri");
                                await ReplyAsync("```" + user.Username + "- Changed dinosaur to the " + param + ". Login to the server to play!```");

                            }
                            else if (userExists && !dinoOnServer)
                            {
                                // No character yet: the template supplies every line, with
                                // position and rotation from one randomly chosen spawn.
                                List<string> sb = new List<string>();
                                string finalVal = "";

                                string[] templateData = File.ReadAllLines(AppDomain.CurrentDomain.BaseDirectory + "/InjectionTemplate.txt");
                                string[] spawnPositions = File.ReadAllLines(AppDomain.CurrentDomain.BaseDirectory + "/InjectionSpawnPoints.txt");
                                string[] spawnRotations = File.ReadAllLines(AppDomain.CurrentDomain.BaseDirectory + "/InjectionSpawnPointRotations.txt");

                                Random r = new Random();
                                // As in the alt form, the same index is used for both spawn files.
                                int rndIndex = r.Next(0, spawnPositions.Length);

                                string spawnPoint = spawnPositions[rndIndex];
                                string spawnRot = spawnRotations[rndIndex];

                                for (int i = 0; i < templateData.Length; i++)
                                {
                                    finalVal = templateData[i];

                                    if (finalVal.Contains("CharacterClass"))
                                    {
                                        finalVal = "    \"CharacterClass\": \"" + param + "\",";
                                    }
                                    else if (finalVal.Contains("Growth"))
                                    {
                                        foreach (string s in growthRates)
                                        {
                                            if (s.Contains(origParam))
                                            {
                                                string val = s.Substring(s.LastIndexOf(':') + 1);
                                                finalVal = "    \"Growth\": \"" + val + "\",";
                                                break;
                                            }
                                        }
                                    }
                                    else if (finalVal.Contains("Location_Thenyaw"))
                                    {
                                        finalVal = spawnPoint;
                                    }
                                    else if (finalVal.Contains("Rotation_Thenyaw"))
                                    {
                                        bool containsCamera = finalVal.Any(word => finalVal.Contains("Camera"));

                                        if (!containsCamera)
                                        {
                                            finalVal = spawnRot;
                                        }
                                    }
                                    else if (finalVal.Contains("Gender"))
                                    {
                                        Random rnd = new Random();
                                        int rndGender = rnd.Next(0, 100);

                                        if (rndGender < 49)
                                        {
                                            finalVal = "    \"bGender\": false,";
                                        }
                                        else if (rndGender > 49)
                                        {
                                            finalVal = "    \"bGender\": true,";
                                        }
                                    }
                                    else if (finalVal.Contains("Hunger"))
                                    {
                                        finalVal = "    \"Hunger\": \"9999\",";
                                    }
                                    else if (finalVal.Contains("Thirst"))
                                    {
                                        finalVal = "    \"Thirst\": \"9999\",";
                                    }
                                    else if (finalVal.Contains("Stamina"))
                                    {
                                        finalVal = "    \"Stamina\": \"9999\",";
                                    }
                                    else if (finalVal.Contains("Health"))
                                    {
                                        finalVal = "    \"Health\": \"9999\",";
                                    }
                                    else if (finalVal.Contains("UnlockedCharacters"))
                                    {
                                        finalVal = "    \"UnlockedCharacters\": \"" + param + "\",";
                                    }


                                    if (finalVal.Contains("SkinPaletteVariation"))
                                    {
                                        if (finalVal.Contains(","))
                                        {
                                            finalVal = finalVal.Replace(",", "");
                                        }
                                    }

                                    if (!finalVal.Contains("SkinPaletteSection"))
                                    {
                                        sb.Add(finalVal);
                                    }
                                }

                                File.Delete(theIslePlayerDataPath);

                                string t = ConversionSystem.DinoType(param);

                                if (t == "H")
                                {
                                    ulong roleID = Program.herbivoreRoleID;
                                    ulong removeID = Program.carnivoreRoleID;
                                    var dinoRole = user.Guild.GetRole(roleID);
                                    var removeRole = user.Guild.GetRole(removeID);
                                    await user.AddRoleAsync(dinoRole);
                                    await user.RemoveRoleAsync(removeRole);
                                }
                                else
                                {
                                    ulong roleID = Program.carnivoreRoleID;
                                    ulong removeID = Program.herbivoreRoleID;
                                    var dinoRole = user.Guild.GetRole(roleID);
                                    var removeRole = user.Guild.GetRole(removeID);
                                    await user.AddRoleAsync(dinoRole);
                                    await user.RemoveRoleAsync(removeRole);
                                }


                                using (StreamWriter sw =
                                    new StreamWriter(theIslePlayerDataPath, false))
                                {
                                    for (int i = 0; i < sb.Count; i++)
                                    {
                                        sw.WriteLine(sb[i]);
                                    }
                                }

                                // Counted as a registered injection.
                                Program.totalInjections++;
                                Program.UpdateStatsFile("tri");
                                await ReplyAsync("```" + user.Username + "- Dino " + param + " has been injected into the server. You may now join the server and play!```");
                            }
                        }
                    }
                    else if (properParam == false)
                    {
                        await ReplyAsync("```" + user.Username + "- You are trying to inject a dinosaur that doesn't exist in the list. Please look at #bot-help to get a list of dino's you can inject as.```");
                    }
                }
                else
                {
                    await ReplyAsync("```" + user.Username + "- Your account has been banned from using the Primordial Bot as well as all information in relation to it (dino and steamID)```");
                }
            }
            else
            {
                await ReplyAsync("Commands are disabled while in development mode except for admins.");
            }
        }

        /// <summary>
        /// Sends the caller a DM listing each stored slot with the class text from its file, sorted
        /// by slot number.
        /// </summary>
        [Command("saves")]
        public async Task CheckStorage()
        {
            var user = Context.User as Discord.WebSocket.SocketGuildUser;

            string userID = user.Id.ToString();
            var role = Context.Guild.Roles.FirstOrDefault(x => x.Name == Program.adminRole);
            var m = Context.Message;
            await m.DeleteAsync();

            if (Program.devMode == false || user.Roles.Contains(role))
            {
                string steam64ID = string.Empty;
                bool userExists = false;

                string discordIDCheck = AppDomain.CurrentDomain.BaseDirectory + "/Registrations/" + userID + "/discordSteamID.txt";

                if (File.Exists(discordIDCheck) == true)
                {
                    string[] discordFileList = File.ReadAllLines(discordIDCheck);

                    foreach (string s in discordFileList)
                    {
                        if (s.Contains(userID))
                        {
                            steam64ID = s.Substring(s.LastIndexOf('|') + 1);
                            userExists = true;
                            break;
                        }

                    }
                }

                bool isUserBanned = false;

                if (File.Exists(AppDomain.CurrentDomain.BaseDirectory + "/Bans.txt"))
                {
                    string[] readBanList = File.ReadAllLines(AppDomain.CurrentDomain.BaseDirectory + "/Bans.txt");

                    if (readBanList.Length == 0)
                    {
                        isUserBanned = false;
                    }
                    else
                    {
                        for (int i = 0; i < readBanList.Length; i++)
                        {
                            if (readBanList[i] == userID)
                            {
                                isUserBanned = true;
                            }
                            else if (readBanList[i] == steam64ID)
                            {
                                isUserBanned = true;
                            }

                        }
                    }
                }

                if (isUserBanned == false && userExists)
                {
                    StringBuilder finalValues = new StringBuilder();

                    string saveDirectory = AppDomain.CurrentDomain.BaseDirectory + "/PlayerSaves/" + steam64ID + "/";

                    // Without a save folder there is nothing to list, so the command replies and
                    // returns.
                    if (Directory.Exists(saveDirectory) == false)
                    {

                        await ReplyAsync("```" + user.Username + " - you do not currently have any dino's saved on your account so there is no data to be seen. Transient Command Terminated.```");
                        return;
                    }

                    List<string> filesInPath = Directory.GetFiles(saveDirectory).Select(Path.GetFileName).ToList();

                    if (filesInPath.Count > 0)
                    {
                        finalValues.AppendLine("NAME : SLOT");
                        // Files are ordered numerically by name, so slot 2 comes before slot 10;
                        // long.Parse throws on any name that isn't a number, and Save and Switch
                        // only create names that passed long.TryParse.
                        var files = Directory.GetFiles(saveDirectory)
                        .OrderBy(f => long.Parse(Path.GetFileNameWithoutExtension(f)))
                        .ToList();

                        foreach (var file in files)
                        {
                            string[] data = File.ReadAllLines(file);
                            string val;
                            // The first line of a slot is the gfid header; when the second line
                            // holds an opening brace the class line is the third, otherwise the
                            // second.
                            if (data[1].Contains("{"))
                            {
                                val = data[2];
                            }
                            else
                            {
                                val = data[1];
                            }

                            // Keeps the text after the first ':' and strips commas, so a line
                            // '"CharacterClass": "X",' shows as ' "X"'.
                            val = val.Substring(val.IndexOf(':') + 1);
                            val = val.Replace(",", "");

                            finalValues.AppendLine(val + " : " + Path.GetFileNameWithoutExtension(file));

                        }


                        // Sent as a DM to the caller, not to the channel.
                        await user.SendMessageAsync(finalValues.ToString());

                    }
                    else
                    {
                        await ReplyAsync("```" + user.Username + "- You do not currently have any dino's in storage.```");
                    }
                }
                else if (isUserBanned == false && userExists == false)
                {
                    await ReplyAsync("```" + user.Username + "- You must first register your steam64ID by typing !reg YOURSTEAM64ID```");
                }
                else if (isUserBanned)
                {
                    await ReplyAsync("```You are banned from using the bot.```");
                }

            }
            else
            {
                await ReplyAsync("Commands are disabled while in development mode except for admins.");
            }

        }


        /// <summary>
        /// Lists the help topic words; each topic's text comes from the one-argument overload.
        /// </summary>
        [Command("Help")]
        public async Task Help()
        {
            var user = Context.User as Discord.WebSocket.SocketGuildUser;

            var role = Context.Guild.Roles.FirstOrDefault(x => x.Name == Program.adminRole);
            var m = Context.Message;
            await m.DeleteAsync();

            if (Program.devMode == false || user.Roles.Contains(role))
            {
                StringBuilder builder = new StringBuilder();
                builder.AppendLine("To get more information on how to do things: type the below commands to get more information");
                builder.AppendLine("```!Help Register```");
                builder.AppendLine("```!Help Storage```");
                builder.AppendLine("```!Help Injection```");
                builder.AppendLine("```!Help Notices```");
                builder.AppendLine("```Notices Contains Notices and are very important to read.```");

                await ReplyAsync(builder.ToString());
            }
            else
            {
                await ReplyAsync("Commands are disabled while in development mode except for admins.");
            }
        }

        [Command("Help")]
        public async Task Help(string param)
        {
            var user = Context.User as Discord.WebSocket.SocketGuildUser;

            var role = Context.Guild.Roles.FirstOrDefault(x => x.Name == Program.adminRole);
            var m = Context.Message;
            await m.DeleteAsync();

            if (Program.devMode == false || user.Roles.Contains(role))
            {
                // Upper-cases only the first letter, so 'storage' becomes 'Storage' while the rest
                // of the word must already match the topic's spelling.
                param = char.ToUpper(param[0]) + param.Substring(1);
                StringBuilder builder = new StringBuilder();
                if (param == "Cmds")
                {
                    builder.AppendLine("```!reg");
                    builder.AppendLine("!inject");
                    builder.AppendLine("!save");
                    builder.AppendLine("!load");
                    builder.AppendLine("!switch");
                    builder.AppendLine("!remove");
                    builder.AppendLine("!reset");
                    builder.AppendLine("!saves");
                    builder.AppendLine("!stats");
                    builder.AppendLine("!del");
                    builder.AppendLine("!st");
                    builder.AppendLine("Read below how to use the commands.```");

                }

                if (param == "Register")
                {
                    builder.AppendLine("```NOTE: --TIP-- ONLY use the !Load command if you are trying to load a save for a dino that just 'DIED'. Loading will overwrite data on the server and won't store the dino in storage. use the !Switch command for that.```");
                    builder.AppendLine("");
                    builder.AppendLine("```To use the Primordial Bot: use the command !Reg YourSteam64ID");
                    builder.AppendLine("Be extremely cautious with this command - this action can not be undone.");
                    builder.AppendLine("So be sure it is YOUR steam64ID and make sure it is copied correctly.");
                    builder.AppendLine("The most reeliable way to do this is when you are in the game (playing), press Tab and click on your UniqueID in the player list.");
                    builder.AppendLine("You may only link one steam64ID per Discord. It is locked in from that point forward, and will not be undone for any reason unless being banned from the system or your ID was hijacked.```");
                }

                if (param == "Injection")
                {
                    builder.AppendLine("```Below is a list of dino's you can inject```");
                    builder.AppendLine("NOTICE: You do NOT need a dino on the server in order to inject, the bot handles that for you. (However be sure to either be safe logged or not on at all before running these commands or they will not work).");
                    builder.AppendLine("```!Inject Acro");
                    builder.AppendLine("!Inject Albert");
                    builder.AppendLine("!Inject Austro");
                    builder.AppendLine("!Inject Bary");
                    builder.AppendLine("!Inject Herrera");
                    builder.AppendLine("!Inject Theri");
                    builder.AppendLine("!Inject Stego");
                    builder.AppendLine("!Inject Shant");
                    builder.AppendLine("!Inject Oro");
                    builder.AppendLine("!Inject Velo");
                    builder.AppendLine("!Inject Taco");
                    builder.AppendLine("!Inject Anky");
                    builder.AppendLine("!Inject Spino");
                    builder.AppendLine("!Inject Ava```");
                    builder.AppendLine("");
                    builder.AppendLine("```Keep in mind - only ONE steamID can be registered with the bot, that steam account is the only one with SAVE/Load functionality, this command is simply here so anyone can still at least inject into the server on any account for convenience only.");
                    builder.AppendLine("Same as the !Inject DinoName command - you do NOT need a dino on the server in order to inject, just inject and play.");
                    builder.AppendLine("Any registered SteamID will not work with this command - they are protected ID's.```");
                }

                if (param == "NReg")
                {
                    builder.AppendLine("---Non-Registered Account Commands Below---");
                    builder.AppendLine("ONLY use these commands if you are NOT registered with the bot. Registered accounts use the commands above.");
                    builder.AppendLine("!Inject YourSteamID64 DinoName");
                    builder.AppendLine("Look at the registered account injections to get the dinosaur names.");
                }

                if (param == "Storage")
                {
                    builder.AppendLine("```The storage system essentially allows you to back up your dinosaurs in case you lose them.");
                    builder.AppendLine("Commands for the storage system are as follows: ");
                    builder.AppendLine("");
                    builder.AppendLine("Command 1:");
                    builder.AppendLine("!reg YourSteamID64 - This command will only ever need to be called once, it links your SteamID64 with your DiscordID so the below commands are easy and simple to use. NOTE: You may only ever link one steamID64, once it is used it cannot be unddone! Unless we go in and manually remove the information.");
                    builder.AppendLine("");
                    builder.AppendLine("Command 2:");
                    builder.AppendLine("!Save IDYouSet - The Save Command allows you to save a copy of your dinosaur.");
                    builder.AppendLine("Examples.... !Save 1.... !Save 20.... !Save 250000, each number you set is essentially an ID to the storage so you can laod the data later.");
                    builder.AppendLine("NOTE: Keep in mind - it saves the current state of the save file for your dinosaur - to make sure you get the most accurate save it is reccomended to safelog and save, but this isn't required, you just may not get the most current save data otherwise. I have no control over how often a save happens, only that safe-logging saves current information.```");
                    builder.AppendLine("");
                    builder.AppendLine("```Command 3: (NEW)");
                    builder.AppendLine("!Saves - This command sends you a DM that shows you what dino's you have saved and what IDSlot you set for the slot.```");
                    builder.AppendLine("-------ALL COMMANDS BELOW REQUIRE SAFE LOGGING!-------");
                    // The Storage text goes out in two messages: this first part is sent and
                    // cleared, and the rest is sent by the final check below.
                    await ReplyAsync(builder.ToString());
                    builder.Clear();
                    builder.AppendLine("```Command 4:");
                    builder.AppendLine("!Load IDYouSet - The load command loads your dinosaur in storage and replaces the dino on the server. NOTE: using the !Load command removes your dinosaur from storage so if it dies and if you don't save, it will be lost.");
                    builder.AppendLine("Examples.... !Load 1..... !Load 20.... !Load 250000, the load command is the exact same as the same, only it loads data from storage - overwriting data on the game. The Load command replaces your current dino on the server. Primary Use (You you grow a rex, save it and die, to load that same rex back). Do not use for switching, use the switch command for that, which transfers data between server and storage slots. ");
                    builder.AppendLine("Command 5:");
                    // waitTime comes from this module instance, so the text quotes the cooldown
                    // that Save and Switch apply.
                    builder.AppendLine(string.Format("!switch IDYouSet - This Command allows you to switch between your storage dino and current dino on server. (acts as a save, so it still abides by the save timer) Which is currently set at: {0} minutes.", waitTime));
                    builder.AppendLine("");
                    builder.AppendLine("Command 6:");
                    builder.AppendLine("!Remove - This command removes your current dino from the server (Removing it entirely, no saving). If you have no dino's in storage it will automatically reset your save timers for you for convenience.");
                    builder.AppendLine("");
                    builder.AppendLine("Command 7:");
                    builder.AppendLine(string.Format("!Reset - If you do not have a save nor have a dino in the server you can reset the save timers so you are able to save again before {0} minutes are up.", waitTime));
                    builder.AppendLine("");
                    builder.AppendLine("With this said, saving can only be done once every 2 hours to prevent abuse of the system. Nobody wants a rex to camp in from of trikes, save and charge, die and get rex back and do it again.");
                    builder.AppendLine("While I can not gurantee this won't happen, it just won't be very often unless people wait to save at the moment of attack.");
                    builder.AppendLine("In which doing so - report the player. Because this won't be fair. The player will be removed from the saving system indefinitely if done intentionally. MUST BE RECORDED WITH THE ISLE RECORDER AND SHOW NAMES```");


                }


                if (param == "Account")
                {
                    builder.AppendLine("```Below are some critical account bound commands```");
                    builder.AppendLine("");
                    builder.AppendLine("```!Del - This command deletes your entire account and everything with it. Saves, etc. Use only as a last resort if you either registered the wrong account or want to switch to another. This will not be undone.");
                    builder.AppendLine("!st - this command lets you see your current save time remaining, if it returns 0, you can save. This is critical because before you had to risk a save to see the timer. Not any longer.```");

                }

                if (param == "Notices")
                {
                    builder.AppendLine("'''NOTICES'''");
                    builder.AppendLine("");
                    builder.AppendLine("```Notice #1: This bot is actively in development, so please report bugs you face into the #botbugs channel.");
                    builder.AppendLine("");
                    builder.AppendLine("Notice #2: The save system is not to be abused, it is made so you have a chance to keep your hard earned work. You must NOT - EVER. Save right before attacking, knowing you will die, load back in and attack them again. You will be permanently removed from using the bot without warning - indefinitely.");
                    builder.AppendLine("NOTE #1: Extended: Unless agreed upon by all parties, in which case have fun and do your thing. E.G. - Dual's, Deathmatch events that yall want to do, etc. So if the parties involved are cool with the back to back attacking we don't mind. We just don't want players abusing the system by attacking over and over again. So if not agreed upon by all parties, you may save before attacking - and leave the area.");
                    builder.AppendLine("NOTE #2: Just because you save before attacking, and try to load back in to get away - and get killed - you do this at your own risk - you will not be granted grows, etc.");
                    builder.AppendLine("```");
                    // Notices is split the same way: the first part is sent here and the remainder
                    // by the final send.
                    await ReplyAsync(builder.ToString());
                    builder.Clear();
                    builder.AppendLine(string.Format("```NOTE #3: In order to combat abuse - the saving/switch system will allow you to save/switch only ONCE every ({0}) minutes. save/switch use the same TIMER as they are technically saving.", waitTime));
                    builder.AppendLine("");
                    builder.AppendLine("Depending how well that works - we may lower the times to save and switch, this is something new and we want to see how it works out on a massive scale with real players.");
                    builder.AppendLine("The least amount of abuse the Storage system gets, the more adept we are to lowering the save times. Y'all will be the jury on this matter. Treat it right and it will get lowered, abuse it and the save/switch times will be back up and perhaps higher.");
                    builder.AppendLine("");
                    builder.AppendLine("Injections: They have NO time limit, inject as much as you want. But you will be injected in as a Juvi. So it will still be hard work.");
                    builder.AppendLine("");
                    builder.AppendLine("Just because you load back in - this doesn't mean your dino is granted protection from spawn kills, or anything else that may kill your Dino. Your dino will NOT be grown back! Period, for any circumstance.```");
                }

                // An unknown topic leaves the builder empty, and then nothing is sent.
                if (builder.Length > 0)
                {
                    await ReplyAsync(builder.ToString());
                }
            }
            else
            {
                await ReplyAsync("Commands are disabled while in development mode except for admins.");
            }
        }



    }
}
