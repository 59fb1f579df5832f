// Stand-in for the game's servers (login, stats, match), not the real ones: the match server (newline-delimited JSON over TCP).
using System.Collections.Concurrent;
using System.Globalization;
using System.Net.Sockets;
using System.Text;
using System.Text.Json;
using System.Text.Json.Nodes;

namespace GameServer
{
    public partial class Server
    {
        class Client
        {
            public int Id;
            public Socket Sock;
            public readonly BlockingCollection<string> Outbox = new();
            public readonly object SendLock = new();
            public Game Game;
            public int Side;            // 0 = "1p", 1 = "2p"
            public JsonNode Uid;
            public string Rid;
            public Timer WaitTimer;
            public bool Gone;
        }

        class Game
        {
            public int Group, Map, Turn;   // Turn: side whose turn it is
            public bool Over;
            public readonly Client[] P = new Client[2];
            public readonly int[] Haters = new int[2];
            public readonly string[] Pos = new string[2];
            public readonly bool[] Ready = new bool[2], Started = new bool[2], NewRound = new bool[2];
        }

        static readonly string[] SideName = { "1p", "2p" };
        readonly object gate = new();          // guards all match state below
        readonly List<Client> clients = new();
        readonly List<Client> waiting = new();
        int clientCounter, groupCounter;

        void StopMatch()
        {
            lock (gate)
            {
                foreach (var c in clients)
                {
                    c.Gone = true;
                    c.WaitTimer?.Dispose();
                    c.Outbox.CompleteAdding();
                    CloseSocket(c.Sock);
                }
                clients.Clear();
                waiting.Clear();
            }
        }

        void ServeMatchClient(Socket sock)
        {
            Client c;
            lock (gate)
            {
                if (!running) { sock.Close(); return; }
                c = new Client { Id = ++clientCounter, Sock = sock };
                clients.Add(c);
                StartThread(() => WriteLoop(c));
                Send(c, new JsonObject { ["service"] = "connect", ["client_id"] = c.Id.ToString(CultureInfo.InvariantCulture) });
            }
            var pending = new StringBuilder();
            var decoder = Encoding.UTF8.GetDecoder();
            var bytes = new byte[4096];
            var chars = new char[4096];
            try
            {
                while (true)
                {
                    int n = sock.Receive(bytes);
                    if (n <= 0) break;
                    pending.Append(chars, 0, decoder.GetChars(bytes, 0, n, chars, 0));
                    string text = pending.ToString();
                    int nl;
                    while ((nl = text.IndexOf('\n')) >= 0)
                    {
                        string line = text[..nl].Trim();
                        text = text[(nl + 1)..];
                        if (line.Length > 0 && !Handle(c, line)) return;
                    }
                    pending.Clear().Append(text);
                }
            }
            catch (Exception e) when (e is SocketException or ObjectDisposedException) { }
            lock (gate) Leave(c);   // closed by the client: same as Disconnect
        }

        /// <summary>Sends queued messages one per Send, pausing after each so the client reads them one by one.</summary>
        static void WriteLoop(Client c)
        {
            try
            {
                foreach (var msg in c.Outbox.GetConsumingEnumerable())
                    lock (c.SendLock)
                    {
                        c.Sock.Send(Encoding.UTF8.GetBytes(msg));
                        Thread.Sleep(60);
                    }
                c.Sock.Shutdown(SocketShutdown.Both);
            }
            catch (Exception e) when (e is SocketException or ObjectDisposedException) { }
            c.Sock.Close();
        }

        /// <summary>Queues a message for a client; called with the gate held, so queue order follows game order.</summary>
        void Send(Client c, JsonObject msg)
        {
            if (c == null || c.Gone) return;
            string json = msg.ToJsonString(JsonOut);
            Console.WriteLine($"match -> #{c.Id} {json}");
            c.Outbox.TryAdd(json + "\n");
        }

        /// <summary>Handles one client message. Returns false once the client is dropped.</summary>
        bool Handle(Client c, string line)
        {
            Console.WriteLine($"match <- #{c.Id} {line}");
            JsonObject m;
            try { m = JsonNode.Parse(line) as JsonObject; }
            catch (JsonException) { m = null; }
            if (m == null) return true;
            lock (gate)
            {
                if (c.Gone) return false;
                string action = Text(m["Action"]);
                if (action == "Disconnect") { Leave(c); return false; }
                if (action == "Match") { Match(c, m); return true; }
                var g = c.Game;
                if (g == null || g.Over) return true;
                int me = c.Side, other = 1 - c.Side;
                switch (action)
                {
                    case "Init":
                        Send(c, new JsonObject { ["service"] = "start", ["pk_pos"] = SideName[me] });
                        break;
                    case "Ready":
                        g.Pos[me] = Text(m["pos"]);
                        g.Ready[me] = true;
                        if (!g.Ready[other]) { Send(c, new JsonObject { ["service"] = "wait_ready" }); break; }
                        for (int s = 0; s < 2; s++)
                            Send(g.P[s], new JsonObject
                            {
                                ["service"] = "ready",
                                ["position"] = new JsonObject { ["1p_position"] = g.Pos[0], ["2p_position"] = g.Pos[1] },
                                ["attack"] = s == 0 ? 1 : 0,
                            });
                        break;
                    case "Start":
                        g.Started[me] = true;
                        if (!g.Started[other]) { Send(c, new JsonObject { ["service"] = "wait_start" }); break; }
                        foreach (var p in g.P) Send(p, new JsonObject { ["service"] = "started" });
                        break;
                    case "Attack":
                        foreach (var p in g.P)
                            Send(p, new JsonObject { ["service"] = "attacked", ["angle"] = Int(m["angle"]), ["power"] = Int(m["power"]) });
                        break;
                    case "Damage":
                        int value = Int(m["value"]);
                        g.Haters[other] = Math.Max(0, g.Haters[other] - value);
                        if (m["mpos"] != null) g.Pos[other] = Text(m["mpos"]);
                        foreach (var (to, service) in new[] { (g.P[other], "damage"), (c, "attack_success") })
                            Send(to, new JsonObject
                            {
                                ["service"] = service,
                                ["value"] = value,
                                ["haters"] = new JsonObject { ["1p_haters"] = g.Haters[0], ["2p_haters"] = g.Haters[1] },
                                ["mpos"] = g.Pos[other] ?? "0,0,0",
                            });
                        if (g.Haters[other] == 0) EndGame(g, winner: me);
                        break;
                    case "NewRound":
                        g.NewRound[me] = true;
                        if (g.NewRound[other]) Exchange(g);
                        break;
                    case "AttackTimeOut":
                        if (g.Turn == me) Exchange(g);
                        break;
                    case "Escape":
                        EndGame(g, winner: other);
                        break;
                }
            }
            return true;
        }

        void Match(Client c, JsonObject m)
        {
            if (waiting.Contains(c) || (c.Game != null && !c.Game.Over)) return;
            c.Game = null;
            c.Uid = m["uid"]?.DeepClone();
            c.Rid = Text(m["rid"]);
            var first = waiting.FirstOrDefault();
            if (first == null)
            {
                waiting.Add(c);
                Send(c, new JsonObject { ["service"] = "wait" });
                c.WaitTimer = new Timer(_ => NoOpponent(c), null, TimeSpan.FromSeconds(MatchWaitSeconds), Timeout.InfiniteTimeSpan);
                return;
            }
            waiting.Remove(first);
            first.WaitTimer?.Dispose();
            var g = new Game { Group = ++groupCounter, Map = maps[Random.Shared.Next(maps.Count)] };
            g.P[0] = first; g.P[1] = c;
            first.Side = 0; c.Side = 1;
            var players = new JsonObject();
            for (int s = 0; s < 2; s++)
            {
                var p = g.P[s];
                p.Game = g;
                var hero = heroes.FirstOrDefault(h => h.Id.ToString(CultureInfo.InvariantCulture) == p.Rid);
                if (hero == default) hero = heroes[0];
                g.Haters[s] = hero.Hp;
                players[SideName[s]] = new JsonObject { ["uid"] = p.Uid?.DeepClone(), ["role_id"] = p.Rid, ["haters"] = hero.Hp };
            }
            var msg = new JsonObject { ["service"] = "pk_matchd", ["group"] = g.Group, ["map"] = g.Map, ["players"] = players };
            if (g.Map > 4)
            {
                var obstacles = new JsonArray();
                for (int i = Random.Shared.Next(2, 4); i > 0; i--)
                    obstacles.Add(new JsonObject { ["x"] = Random.Shared.Next(16, 35), ["y"] = Random.Shared.Next(1, 7) });
                msg["obstacles"] = obstacles;
            }
            foreach (var p in g.P) Send(p, (JsonObject)msg.DeepClone());
        }

        void NoOpponent(Client c)
        {
            lock (gate)
            {
                if (c.Gone || !waiting.Remove(c)) return;
                Send(c, new JsonObject { ["service"] = "disconnect", ["msg"] = "no opponent", ["step"] = "match", ["client"] = 1 });
            }
        }

        void Exchange(Game g)
        {
            g.Turn = 1 - g.Turn;
            g.NewRound[0] = g.NewRound[1] = false;
            int wind = Random.Shared.Next(-1, 2);
            for (int s = 0; s < 2; s++)
                Send(g.P[s], new JsonObject { ["service"] = "exchange_attack", ["wind"] = wind, ["attack"] = g.Turn == s ? 1 : 0 });
        }

        void EndGame(Game g, int winner)
        {
            g.Over = true;
            for (int s = 0; s < 2; s++)
                Send(g.P[s], new JsonObject { ["service"] = "game_over", ["result"] = s == winner ? "win" : "lose" });
        }

        /// <summary>Drops a client (Disconnect or closed socket); called with the gate held.</summary>
        void Leave(Client c)
        {
            if (c.Gone) return;
            waiting.Remove(c);
            c.WaitTimer?.Dispose();
            var g = c.Game;
            if (g != null && !g.Over)
            {
                g.Over = true;
                Send(g.P[1 - c.Side], new JsonObject { ["service"] = "disconnected", ["msg"] = "opponent left", ["step"] = "game" });
            }
            c.Gone = true;
            clients.Remove(c);
            c.Outbox.CompleteAdding();   // the writer sends what is queued, then closes the socket
        }

        static string Text(JsonNode n) =>
            n == null ? null : n.GetValueKind() == JsonValueKind.String ? n.GetValue<string>() : n.ToJsonString();

        static int Int(JsonNode n)
        {
            if (n == null) return 0;
            if (n.GetValueKind() == JsonValueKind.Number) return (int)n.GetValue<double>();
            return double.TryParse(Text(n), NumberStyles.Float, CultureInfo.InvariantCulture, out var d) ? (int)d : 0;
        }
    }
}
