// Stand-in for the game's servers (login, stats, match), not the real ones: lifecycle, data tables and the HTTP side (/login, /dc.php).
using System.Globalization;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Text.Encodings.Web;
using System.Text.Json;
using System.Text.Json.Nodes;

namespace GameServer
{
    public partial class Server
    {
        public string Version = "0.2";
        public double MatchWaitSeconds = 15;
        public int HttpPort = 80;
        public int MatchPort = 12508;
        public string DataDir = Path.Combine(AppContext.BaseDirectory, "Resources", "info");

        static readonly JsonSerializerOptions JsonOut = new() { Encoder = JavaScriptEncoder.UnsafeRelaxedJsonEscaping };

        readonly List<Dictionary<string, string>> stats = new();
        readonly Dictionary<string, int> deviceIds = new();
        readonly HashSet<Socket> httpSockets = new();
        readonly List<(int Id, int Hp)> heroes = new();
        readonly List<int> maps = new();
        TcpListener httpListener, matchListener;
        volatile bool running;

        /// <summary>Every /dc.php form received, in order (a copy).</summary>
        public List<Dictionary<string, string>> StatsForms
        {
            get { lock (stats) return stats.Select(f => new Dictionary<string, string>(f)).ToList(); }
        }

        public void Start()
        {
            if (running) return;
            LoadTables();
            httpListener = Listen(HttpPort);
            try { matchListener = Listen(MatchPort); }
            catch { httpListener.Stop(); throw; }
            running = true;
            StartThread(() => AcceptLoop(httpListener, ServeHttp));
            StartThread(() => AcceptLoop(matchListener, ServeMatchClient));
        }

        public void Stop()
        {
            if (!running) return;
            running = false;
            httpListener.Stop();
            matchListener.Stop();
            lock (httpSockets) { foreach (var s in httpSockets) CloseSocket(s); httpSockets.Clear(); }
            StopMatch();
        }

        void LoadTables()
        {
            heroes.Clear();
            maps.Clear();
            using (var doc = JsonDocument.Parse(File.ReadAllText(Path.Combine(DataDir, "jiaoSe.json"))))
                foreach (var h in doc.RootElement.EnumerateArray())
                    heroes.Add((ElementInt(h.GetProperty("Id")), ElementInt(h.GetProperty("Hp"))));
            using (var doc = JsonDocument.Parse(File.ReadAllText(Path.Combine(DataDir, "diTu.json"))))
                foreach (var m in doc.RootElement.EnumerateArray())
                    maps.Add(ElementInt(m.GetProperty("id")));
            if (heroes.Count == 0 || maps.Count == 0) throw new InvalidDataException("no heroes or no maps in " + DataDir);
        }

        static int ElementInt(JsonElement e) =>
            e.ValueKind == JsonValueKind.Number ? (int)e.GetDouble() : int.Parse(e.GetString(), CultureInfo.InvariantCulture);

        static TcpListener Listen(int port)
        {
            var l = new TcpListener(IPAddress.Loopback, port);
            l.Server.SetSocketOption(SocketOptionLevel.Socket, SocketOptionName.ReuseAddress, true);
            l.Start();
            return l;
        }

        /// <summary>Shuts a socket down before closing it, so peers and blocked readers see an orderly end rather than a reset.</summary>
        static void CloseSocket(Socket s)
        {
            try { s.Shutdown(SocketShutdown.Both); } catch (Exception e) when (e is SocketException or ObjectDisposedException) { }
            s.Close();
        }

        static void StartThread(Action a) => new Thread(() => a()) { IsBackground = true }.Start();

        void AcceptLoop(TcpListener listener, Action<Socket> serve)
        {
            while (running)
            {
                Socket s;
                try { s = listener.AcceptSocket(); }
                catch { break; }   // listener stopped
                s.NoDelay = true;
                StartThread(() => serve(s));
            }
        }

        // ---- HTTP: one request per connection, answered with Connection: close ----

        void ServeHttp(Socket s)
        {
            lock (httpSockets) { if (!running) { s.Close(); return; } httpSockets.Add(s); }
            try
            {
                s.ReceiveTimeout = 10000;
                var data = new List<byte>();
                var buf = new byte[8192];
                int headerEnd;
                while ((headerEnd = IndexOf(data, "\r\n\r\n"u8.ToArray())) < 0)
                {
                    int n = s.Receive(buf);
                    if (n <= 0 || data.Count > 65536) return;
                    data.AddRange(buf.AsSpan(0, n).ToArray());
                }
                string[] lines = Encoding.ASCII.GetString(data.GetRange(0, headerEnd).ToArray()).Split("\r\n");
                string[] requestLine = lines[0].Split(' ');
                if (requestLine.Length < 2) return;
                var headers = new Dictionary<string, string>(StringComparer.OrdinalIgnoreCase);
                foreach (var line in lines.Skip(1))
                {
                    int colon = line.IndexOf(':');
                    if (colon > 0) headers[line[..colon].Trim()] = line[(colon + 1)..].Trim();
                }
                int length = headers.TryGetValue("Content-Length", out var cl) ? int.Parse(cl, CultureInfo.InvariantCulture) : 0;
                if (headers.TryGetValue("Expect", out var expect) && expect.Equals("100-continue", StringComparison.OrdinalIgnoreCase))
                    s.Send("HTTP/1.1 100 Continue\r\n\r\n"u8.ToArray());
                var body = data.Skip(headerEnd + 4).ToList();
                while (body.Count < length)
                {
                    int n = s.Receive(buf);
                    if (n <= 0) return;
                    body.AddRange(buf.AsSpan(0, n).ToArray());
                }
                string method = requestLine[0], target = requestLine[1];
                if (target.StartsWith("http", StringComparison.OrdinalIgnoreCase) && Uri.TryCreate(target, UriKind.Absolute, out var abs))
                    target = abs.AbsolutePath;
                string path = target.Split('?')[0];
                var form = ParseForm(Encoding.UTF8.GetString(body.Take(length).ToArray()));

                var (status, type, reply) = (method, path) switch
                {
                    ("POST", "/login") => (200, "application/json", Login(form)),
                    ("POST", "/dc.php") => (200, "text/plain", Stats(form)),
                    _ => (404, "text/plain", "not found"),
                };
                if (status == 404) Console.WriteLine($"http {method} {path} -> 404");
                byte[] replyBytes = Encoding.UTF8.GetBytes(reply);
                string head = $"HTTP/1.1 {status} {(status == 200 ? "OK" : "Not Found")}\r\nContent-Type: {type}; charset=utf-8\r\n" +
                              $"Content-Length: {replyBytes.Length}\r\nConnection: close\r\n\r\n";
                s.Send(Encoding.ASCII.GetBytes(head).Concat(replyBytes).ToArray());
                s.Shutdown(SocketShutdown.Send);
            }
            catch (Exception e) when (e is SocketException or ObjectDisposedException or FormatException) { }
            finally
            {
                lock (httpSockets) httpSockets.Remove(s);
                s.Close();
            }
        }

        static int IndexOf(List<byte> data, byte[] pattern)
        {
            for (int i = 0; i + pattern.Length <= data.Count; i++)
            {
                int j = 0;
                while (j < pattern.Length && data[i + j] == pattern[j]) j++;
                if (j == pattern.Length) return i;
            }
            return -1;
        }

        static Dictionary<string, string> ParseForm(string body)
        {
            var form = new Dictionary<string, string>();
            foreach (var pair in body.Split('&', StringSplitOptions.RemoveEmptyEntries))
            {
                int eq = pair.IndexOf('=');
                string key = WebUtility.UrlDecode(eq < 0 ? pair : pair[..eq]);
                form[key] = eq < 0 ? "" : WebUtility.UrlDecode(pair[(eq + 1)..]);
            }
            return form;
        }

        static string FormText(Dictionary<string, string> form) => string.Join(" ", form.Select(kv => kv.Key + "=" + kv.Value));

        string Login(Dictionary<string, string> form)
        {
            Console.WriteLine("http POST /login " + FormText(form));
            string device = form.GetValueOrDefault("device_id", "");
            int id;
            lock (deviceIds)
                if (!deviceIds.TryGetValue(device, out id))
                    deviceIds[device] = id = deviceIds.Count + 1;
            int wins = 0, games = 0;
            lock (stats)
                foreach (var f in stats)
                    if (f.GetValueOrDefault("userid") == device && f.TryGetValue("result", out var r) && (r == "1" || r == "2"))
                    {
                        games++;
                        if (r == "1") wins++;
                    }
            var result = new JsonObject
            {
                ["id"] = id,
                ["role_list"] = new JsonArray(heroes.Select(h => (JsonNode)h.Id).ToArray()),
                ["win_pro"] = games == 0 ? 0 : (double)wins / games,
                ["versionId"] = Version,
            };
            return new JsonObject { ["data"] = new JsonObject { ["result"] = result } }.ToJsonString(JsonOut);
        }

        string Stats(Dictionary<string, string> form)
        {
            string kind = form.TryGetValue("state", out var state) ? state
                : form.ContainsKey("result") ? "result"
                : form.ContainsKey("pkMatchid") ? "pkMatchid" : "other";
            lock (stats) stats.Add(form);
            Console.WriteLine($"stats {kind} {FormText(form)}");
            return "ok";
        }
    }
}
