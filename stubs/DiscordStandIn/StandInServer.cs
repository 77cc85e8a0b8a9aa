// Stand-in for Discord's servers: the few REST routes and gateway events the bot uses, for one guild
// kept in memory. It records and reports everything the bot does. Not Discord: no rate limits, no
// permissions, no compression, no sharding, and no state beyond this guild and its DMs.
using System.Collections.Concurrent;
using System.Net.WebSockets;
using System.Text;
using System.Text.Json;
using System.Text.Json.Nodes;

namespace DiscordStandIn
{
    public class Member
    {
        public ulong Id;
        public string Name;
        public bool IsBot;
        public HashSet<ulong> Roles = new HashSet<ulong>();
    }

    /// <summary>One thing the bot did: Kind is "message", "dm", "deleted", "role given" or "role taken".</summary>
    public record BotAction(string Kind, string Where, string Text)
    {
        public override string ToString() => Kind switch
        {
            "message" => "#" + Where + " <- " + Text,
            "dm" => "DM to " + Where + " <- " + Text,
            "deleted" => "deleted message " + Text + " in #" + Where,
            _ => Kind + ": " + Text + " (" + Where + ")",
        };
    }

    public class StandInServer
    {
        public const int DefaultPort = 5080;

        public const ulong GuildId = 100000000000000001;
        public const ulong AdminRoleId = 200000000000000001;
        public const ulong ModRoleId = 200000000000000002;
        public const ulong CarnivoreRoleId = 200000000000000003;
        public const ulong HerbivoreRoleId = 200000000000000004;
        public const ulong CommandChannelId = 300000000000000001;
        public const ulong BotChannelId = 300000000000000002;
        public const ulong BotId = 111111111111111111;
        private const int MessageContentIntent = 1 << 15;

        public readonly Dictionary<ulong, string> RoleNames = new Dictionary<ulong, string>
        {
            [GuildId] = "@everyone",
            [AdminRoleId] = "Admin",
            [ModRoleId] = "Moderator",
            [CarnivoreRoleId] = "Carnivore",
            [HerbivoreRoleId] = "Herbivore",
        };
        public readonly Dictionary<ulong, string> ChannelNames = new Dictionary<ulong, string>
        {
            [CommandChannelId] = "bot-commands",
            [BotChannelId] = "bot-log",
        };
        public readonly List<Member> Members = new List<Member>
        {
            new Member { Id = 400000000000000001, Name = "admin", Roles = { AdminRoleId } },
            new Member { Id = 400000000000000002, Name = "mod", Roles = { ModRoleId } },
            new Member { Id = 400000000000000003, Name = "alice" },
            new Member { Id = 400000000000000004, Name = "bob" },
        };
        private readonly Member bot = new Member { Id = BotId, Name = "Primordial Bot", IsBot = true };

        /// <summary>Everything the bot did, in order.</summary>
        public readonly List<BotAction> Actions = new List<BotAction>();
        public event Action<BotAction> Acted;

        private readonly int port;
        private readonly ConcurrentDictionary<Session, bool> sessions = new ConcurrentDictionary<Session, bool>();
        private long nextId = 900000000000000000;
        private WebApplication app;

        public StandInServer(int port)
        {
            this.port = port;
        }

        /// <summary>A guild member by name, the bot included.</summary>
        public Member FindMember(string name) => Members.Append(bot).FirstOrDefault(x => string.Equals(x.Name, name, StringComparison.OrdinalIgnoreCase));

        public async Task StartAsync()
        {
            WebApplicationBuilder builder = WebApplication.CreateSlimBuilder();
            builder.Logging.ClearProviders();
            builder.WebHost.UseUrls("http://127.0.0.1:" + port);
            app = builder.Build();
            app.UseWebSockets();

            app.MapGet("/api/v10/gateway/bot", () => Results.Json(new JsonObject
            {
                ["url"] = "ws://127.0.0.1:" + port + "/gateway",
                ["shards"] = 1,
                ["session_start_limit"] = new JsonObject { ["total"] = 1000, ["remaining"] = 1000, ["reset_after"] = 0, ["max_concurrency"] = 1 },
            }));
            // Any channel ID is accepted here, and a message to an ID that is neither a guild
            // channel nor a member's DM channel is still recorded and answered; Discord answers an
            // unknown channel with 404.
            app.MapPost("/api/v10/channels/{channelId}/messages", async (ulong channelId, HttpRequest request) =>
            {
                JsonNode body = await JsonNode.ParseAsync(request.Body);
                string content = (string)body?["content"];
                // Any request without content is refused here, even one that carries only embeds
                // or attachments, which Discord accepts.
                if (string.IsNullOrEmpty(content))
                {
                    return Results.Json(new JsonObject { ["message"] = "Cannot send an empty message", ["code"] = 50006 }, statusCode: 400);
                }
                Member recipient = Members.FirstOrDefault(x => DmChannelId(x) == channelId);
                Record(recipient != null ? new BotAction("dm", recipient.Name, content) : new BotAction("message", ChannelName(channelId), content));
                return Results.Json(MessageJson(NextId(), channelId, bot, content, null));
            });
            // Deleting always succeeds here, whatever the channel and message IDs; Discord answers
            // an unknown message with 404.
            app.MapDelete("/api/v10/channels/{channelId}/messages/{messageId}", (ulong channelId, ulong messageId) =>
            {
                Record(new BotAction("deleted", ChannelName(channelId), messageId.ToString()));
                return Results.NoContent();
            });
            app.MapPost("/api/v10/users/@me/channels", async (HttpRequest request) =>
            {
                JsonNode body = await JsonNode.ParseAsync(request.Body);
                Member recipient = Members.FirstOrDefault(x => x.Id.ToString() == (string)body?["recipient_id"]);
                if (recipient == null)
                {
                    return Results.NotFound();
                }
                return Results.Json(new JsonObject { ["id"] = DmChannelId(recipient).ToString(), ["type"] = 1, ["last_message_id"] = null, ["recipients"] = new JsonArray(UserJson(recipient)) });
            });
            app.MapPut("/api/v10/guilds/{guildId}/members/{userId}/roles/{roleId}", (ulong guildId, ulong userId, ulong roleId) => ChangeRole(guildId, userId, roleId, true));
            app.MapDelete("/api/v10/guilds/{guildId}/members/{userId}/roles/{roleId}", (ulong guildId, ulong userId, ulong roleId) => ChangeRole(guildId, userId, roleId, false));
            app.Map("/gateway", Gateway);
            app.MapFallback(() => Results.Json(new JsonObject { ["message"] = "404: Not Found", ["code"] = 0 }, statusCode: 404));

            await app.StartAsync();
        }

        /// <summary>Completes when the server is stopped, by Ctrl+C or SIGTERM among others.</summary>
        public Task WaitForShutdownAsync() => app.WaitForShutdownAsync();

        public async Task StopAsync()
        {
            await app.StopAsync();
            await app.DisposeAsync();
        }

        /// <summary>A member writes text in the command channel; returns the message's ID, 0 when no member has that name.</summary>
        public ulong Say(string memberName, string text)
        {
            Member member = FindMember(memberName);
            if (member == null)
            {
                return 0;
            }
            ulong id = NextId();
            foreach (Session session in sessions.Keys)
            {
                // Content is blanked here whenever the Message Content intent is missing, while
                // Discord still sends it when the message mentions the bot. The event also goes to
                // every session whatever intents it identified with, while Discord needs the guild
                // messages intent.
                JsonObject message = MessageJson(id, CommandChannelId, member, (session.Intents & MessageContentIntent) != 0 ? text : "", GuildId);
                message["member"] = MemberJson(member, false);
                _ = session.DispatchAsync("MESSAGE_CREATE", message);
            }
            return id;
        }

        private IResult ChangeRole(ulong guildId, ulong userId, ulong roleId, bool give)
        {
            Member member = Members.FirstOrDefault(x => x.Id == userId);
            if (guildId != GuildId || member == null || !RoleNames.ContainsKey(roleId))
            {
                return Results.NotFound();
            }
            lock (member.Roles)
            {
                if (give)
                {
                    member.Roles.Add(roleId);
                }
                else
                {
                    member.Roles.Remove(roleId);
                }
            }
            Record(new BotAction(give ? "role given" : "role taken", member.Name, RoleNames[roleId]));
            JsonObject update = MemberJson(member, true);
            update["guild_id"] = GuildId.ToString();
            foreach (Session session in sessions.Keys)
            {
                // Member updates go to every session here; Discord sends them only to sessions
                // with the privileged guild members intent.
                _ = session.DispatchAsync("GUILD_MEMBER_UPDATE", update);
            }
            return Results.NoContent();
        }

        private async Task Gateway(HttpContext context)
        {
            if (!context.WebSockets.IsWebSocketRequest)
            {
                context.Response.StatusCode = 400;
                return;
            }
            Session session = new Session(await context.WebSockets.AcceptWebSocketAsync());
            sessions[session] = true;
            try
            {
                JsonNode frame;
                while ((frame = await session.ReceiveAsync()) != null)
                {
                    // Hello (op 10) is sent here only in answer to Identify, while Discord sends
                    // it as soon as the socket opens, before the client identifies. Heartbeats are
                    // answered but never required: a client that stops sending them is not
                    // disconnected, unlike on Discord.
                    int op = (int)frame["op"];
                    if (op == 1)
                    {
                        await session.SendAsync(new JsonObject { ["op"] = 11 });
                    }
                    else if (op == 2)
                    {
                        session.Intents = (int?)frame["d"]?["intents"] ?? 0;
                        await session.SendAsync(new JsonObject { ["op"] = 10, ["d"] = new JsonObject { ["heartbeat_interval"] = 41250 } });
                        await session.DispatchAsync("READY", new JsonObject
                        {
                            ["v"] = 10,
                            ["user"] = UserJson(bot),
                            ["guilds"] = new JsonArray(new JsonObject { ["id"] = GuildId.ToString(), ["unavailable"] = true }),
                            ["private_channels"] = new JsonArray(),
                            ["session_id"] = Guid.NewGuid().ToString("N"),
                            ["resume_gateway_url"] = "ws://127.0.0.1:" + port + "/gateway",
                            ["application"] = new JsonObject { ["id"] = BotId.ToString(), ["flags"] = 0 },
                        });
                        await session.DispatchAsync("GUILD_CREATE", GuildJson());
                    }
                    else if (op == 6)
                    {
                        // A Resume is always refused with an Invalid Session that may not be
                        // resumed, so the client must identify anew; Discord resumes a session
                        // that is still valid.
                        await session.SendAsync(new JsonObject { ["op"] = 9, ["d"] = false });
                    }
                }
            }
            catch (WebSocketException)
            {
            }
            finally
            {
                sessions.TryRemove(session, out _);
            }
        }

        private JsonObject GuildJson()
        {
            JsonArray roles = new JsonArray();
            int position = 0;
            foreach (KeyValuePair<ulong, string> role in RoleNames)
            {
                roles.Add(new JsonObject
                {
                    ["id"] = role.Key.ToString(), ["name"] = role.Value, ["color"] = 0, ["hoist"] = false, ["position"] = position++,
                    ["permissions"] = role.Key == AdminRoleId ? "8" : "0", ["managed"] = false, ["mentionable"] = false, ["flags"] = 0,
                });
            }
            JsonArray channels = new JsonArray();
            foreach (KeyValuePair<ulong, string> channel in ChannelNames)
            {
                channels.Add(new JsonObject
                {
                    ["id"] = channel.Key.ToString(), ["type"] = 0, ["guild_id"] = GuildId.ToString(), ["name"] = channel.Value,
                    ["position"] = channels.Count, ["permission_overwrites"] = new JsonArray(), ["nsfw"] = false,
                });
            }
            JsonArray members = new JsonArray();
            foreach (Member member in Members.Append(bot))
            {
                members.Add(MemberJson(member, true));
            }
            return new JsonObject
            {
                ["id"] = GuildId.ToString(), ["name"] = "Primordial", ["owner_id"] = Members[0].Id.ToString(), ["unavailable"] = false,
                ["afk_timeout"] = 300, ["verification_level"] = 0, ["default_message_notifications"] = 0, ["explicit_content_filter"] = 0,
                ["mfa_level"] = 0, ["premium_tier"] = 0, ["nsfw_level"] = 0, ["system_channel_flags"] = 0, ["preferred_locale"] = "en-US",
                ["features"] = new JsonArray(), ["emojis"] = new JsonArray(), ["stickers"] = new JsonArray(),
                ["joined_at"] = "2026-01-01T00:00:00+00:00", ["large"] = false, ["member_count"] = members.Count,
                ["roles"] = roles, ["channels"] = channels, ["members"] = members,
                ["threads"] = new JsonArray(), ["presences"] = new JsonArray(), ["voice_states"] = new JsonArray(),
                ["guild_scheduled_events"] = new JsonArray(), ["stage_instances"] = new JsonArray(),
            };
        }

        private static JsonObject UserJson(Member member) => new JsonObject
        {
            ["id"] = member.Id.ToString(), ["username"] = member.Name, ["global_name"] = member.Name, ["discriminator"] = "0", ["avatar"] = null, ["bot"] = member.IsBot,
        };

        private JsonObject MemberJson(Member member, bool withUser)
        {
            JsonArray roles = new JsonArray();
            lock (member.Roles)
            {
                foreach (ulong role in member.Roles)
                {
                    roles.Add(role.ToString());
                }
            }
            JsonObject json = new JsonObject { ["roles"] = roles, ["nick"] = null, ["joined_at"] = "2026-01-01T00:00:00+00:00", ["deaf"] = false, ["mute"] = false };
            if (withUser)
            {
                json["user"] = UserJson(member);
            }
            return json;
        }

        private static JsonObject MessageJson(ulong id, ulong channelId, Member author, string content, ulong? guildId)
        {
            JsonObject json = new JsonObject
            {
                ["id"] = id.ToString(), ["channel_id"] = channelId.ToString(), ["author"] = UserJson(author), ["content"] = content,
                ["timestamp"] = DateTimeOffset.UtcNow.ToString("o"), ["type"] = 0, ["tts"] = false, ["mention_everyone"] = false,
                ["mentions"] = new JsonArray(), ["mention_roles"] = new JsonArray(), ["attachments"] = new JsonArray(), ["embeds"] = new JsonArray(), ["pinned"] = false,
            };
            if (guildId != null)
            {
                json["guild_id"] = guildId.ToString();
            }
            return json;
        }

        private static ulong DmChannelId(Member member) => member.Id + 100000000000000000;

        private string ChannelName(ulong channelId) => ChannelNames.TryGetValue(channelId, out string name) ? name : channelId.ToString();

        private ulong NextId() => (ulong)Interlocked.Increment(ref nextId);

        private void Record(BotAction action)
        {
            lock (Actions)
            {
                Actions.Add(action);
            }
            Acted?.Invoke(action);
        }

        /// <summary>One gateway connection: plain JSON text frames, sent one at a time.</summary>
        private class Session
        {
            private readonly WebSocket socket;
            private readonly SemaphoreSlim sendLock = new SemaphoreSlim(1, 1);
            private int sequence;
            public int Intents;

            public Session(WebSocket socket)
            {
                this.socket = socket;
            }

            public Task DispatchAsync(string type, JsonObject data) =>
                SendAsync(new JsonObject { ["op"] = 0, ["t"] = type, ["s"] = Interlocked.Increment(ref sequence), ["d"] = data });

            public async Task SendAsync(JsonObject frame)
            {
                byte[] bytes = Encoding.UTF8.GetBytes(frame.ToJsonString());
                await sendLock.WaitAsync();
                try
                {
                    await socket.SendAsync(bytes, WebSocketMessageType.Text, true, CancellationToken.None);
                }
                finally
                {
                    sendLock.Release();
                }
            }

            public async Task<JsonNode> ReceiveAsync()
            {
                byte[] buffer = new byte[8192];
                using MemoryStream message = new MemoryStream();
                while (true)
                {
                    WebSocketReceiveResult result = await socket.ReceiveAsync(buffer, CancellationToken.None);
                    if (result.MessageType == WebSocketMessageType.Close)
                    {
                        return null;
                    }
                    message.Write(buffer, 0, result.Count);
                    if (result.EndOfMessage)
                    {
                        return JsonNode.Parse(message.ToArray());
                    }
                }
            }
        }
    }
}
