// Stand-in for Discord's servers: starts the local REST API and gateway, prints everything the bot
// does, and turns each line typed as "member: text" into a message in the command channel.
namespace DiscordStandIn
{
    public static class Program
    {
        public static async Task Main(string[] args)
        {
            int port = args.Length > 0 ? int.Parse(args[0]) : StandInServer.DefaultPort;
            StandInServer server = new StandInServer(port);
            server.Acted += action => Console.WriteLine(action);
            await server.StartAsync();

            Console.WriteLine("Discord stand-in on http://127.0.0.1:" + port + "/api/v10/ (apiUrl in Settings.txt)");
            Console.WriteLine("Members: " + string.Join(", ", server.Members.Select(x => x.Name)) + ". Type \"member: text\".");

            // Typed lines are read beside the server; with standard input closed it keeps serving until stopped.
            _ = Task.Run(() =>
            {
                string line;
                while ((line = Console.ReadLine()) != null)
                {
                    int colon = line.IndexOf(':');
                    if (colon > 0 && server.Say(line.Substring(0, colon).Trim(), line.Substring(colon + 1).Trim()) == 0)
                    {
                        Console.WriteLine("No member named " + line.Substring(0, colon).Trim());
                    }
                }
            });
            await server.WaitForShutdownAsync();
        }
    }
}
