// J6 (matching) and J7 (the online duel) through the start's scenes and the stand-in server in process; the other
// player is a plain socket speaking the match protocol (one JSON object a line).
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Text.Json;
using System.Text.Json.Nodes;
using UnityEngine;
using Xunit;

namespace Game.Tests
{
    /// <summary>
    /// Plays the online match against the in-process server while a raw TCP client takes the other
    /// side. A reader thread fills got, and Got waits for a service in it. BotMatch joins the
    /// queue, Match takes the game to waiting, and Duel carries both sides to 1p's first turn.
    /// </summary>
    public sealed class ShootTests : IDisposable
    {
        /// <summary>
        /// 30 s keeps the game queued long enough for the test socket to be paired with it; tests
        /// that want a lone player shorten it.
        /// </summary>
        readonly GameServer.Server server = new GameServer.Server { MatchWaitSeconds = 30 };
        /// <summary>
        /// Shared with the reader thread; Got takes its lock to search it and trim it.
        /// </summary>
        readonly List<JsonNode> got = new List<JsonNode>();
        TcpClient bot;
        StreamWriter botOut;

        public ShootTests() => server.Start();
        public void Dispose() { bot?.Close(); server.Stop(); }

        void Send(object msg) => botOut.WriteLine(JsonSerializer.Serialize(msg));

        // Runs the game until the socket has got a message of that service, and returns it.
        JsonNode Got(string service)
        {
            JsonNode m = null;
            Assert.True(Play.UntilReal(() =>
            {
                // Once found, m is kept, and it is removed together with every earlier message, so
                // a later Got sees only newer ones; while nothing matches, IndexOf(null) is -1 and
                // nothing is removed.
                lock (got) { m ??= got.Find(x => (string)x["service"] == service); got.RemoveRange(0, got.IndexOf(m) + 1); }
                return m != null;
            }, 6), "no " + service);
            return m;
        }

        string BotMatch()
        {
            // 12508 is the match port that the game connects to as well.
            bot = new TcpClient("127.0.0.1", 12508);
            botOut = new StreamWriter(bot.GetStream()) { AutoFlush = true, NewLine = "\n" };
            var reader = new StreamReader(bot.GetStream());
            new Thread(() =>
            {
                // Each line is one JSON message; closing the socket ends the loop, by a null read
                // or an IOException.
                try { for (string line; (line = reader.ReadLine()) != null;) lock (got) got.Add(JsonNode.Parse(line)); }
                catch (IOException) { }
            }) { IsBackground = true }.Start();
            Got("connect");
            Send(new { Action = "Match", uid = "bot", rid = 1, versionId = "0.2" });
            Assert.True(Play.UntilReal(() => got.Count > 0, 3));
            // The first reply after connect is pk_matchd when a player was waiting to be paired,
            // and wait when the socket is alone.
            return (string)got[0]["service"];
        }

        // The player: the menu after the login, Enter on the notice, Enter on the match mode.
        static void Match()
        {
            Play.Boot();
            Assert.True(Play.UntilReal(() => Active("FankuiTanchaung"), 10));
            // The first Enter closes the notice and the second chooses the match mode.
            Play.Press("enter", "enter");
            Assert.True(Play.UntilReal(() => GameConfigure.serverInfo.service == "wait", 5));
        }

        // Matched as 1p (x 6.0 with seed 146), the socket's hero dx to its right; on to 1p's turn.
        ShootScene Duel(float dx)
        {
            // Seed 146 places 1p at x 6.0, and it is set before Match so that the scene loads with
            // it.
            UnityEngine.Random.InitState(146);
            Match();
            Assert.Equal("pk_matchd", BotMatch());
            Send(new { Action = "Init" });
            Got("start");
            Assert.True(Play.UntilReal(() => ShootScene.instance?.myPlayer != null, 5));
            var s = ShootScene.instance;
            float me = s.myPlayer.transform.position.x;
            // Ready places the other hero dx to the right of this one, at the y and z the scene
            // uses.
            Send(new { Action = "Ready", pos = me + dx + ",-2,-1.33" });
            Send(new { Action = "Start" });
            Assert.True(Play.UntilReal(() => s.enemyPlayer != null, 5));
            Assert.Equal(me + dx, s.enemyPlayer.transform.position.x, 2);
            // The camera pans to the other hero and back, 3 s each, then sends Start.
            Pass(3.05f);
            // After 3.05 s the camera has reached the other hero; the check is to whole units.
            Assert.Equal(me + dx, s.moveCamera.transform.position.x, 0);
            Assert.True(Play.Until(() => Mathf.Abs(s.moveCamera.transform.position.x - me) < 0.2f, 3.1f));
            Got("started");
            // isMain together with the shown aiming line means that 1p has the turn.
            Assert.True(Play.UntilReal(() => s.isMain && s.myPlayer.GetComponent<PlayersController>().line.activeSelf, 3));
            return s;
        }

        static void Pass(float seconds) => Play.Until(() => false, seconds);
        static bool Shows(string line) => Play.Screen.Contains(line);
        static bool Active(string name) => Engine.Find(name)?.activeSelf == true;

        [Fact]
        public void EscWhileMatchingAsksAndTwoPlayersReachShoot()
        {
            Match();
            Play.Press("esc");
            Assert.True(Active("quiteMatchBg") && Active("MatchingBg"));
            Play.Press("enter");   // the first button: go on waiting
            Assert.True(!Active("quiteMatchBg") && Active("MatchingBg"));

            Assert.Equal("pk_matchd", BotMatch());
            Send(new { Action = "Init" });
            // The socket is told it is 2p, so the game enters Shoot as 1p; a matched game posts
            // pkMatchid 58.
            Assert.Equal("2p", (string)Got("start")["pk_pos"]);
            Assert.True(Play.UntilReal(() => Engine.SceneName == "Shoot" && GameConfigure.serverInfo.pk_pos == "1p", 3));
            Assert.True(Play.UntilReal(() => server.StatsForms.Any(f => f.GetValueOrDefault("pkMatchid") == "58"), 3));
        }

        [Fact]
        public void CancelledMatchingLeavesTheServerAndALonePlayerGoesToTheComputerDuel()
        {
            server.MatchWaitSeconds = 1;
            Match();
            // Left then Enter picks the second button, which cancels matching.
            Play.Press("esc", "left", "enter");
            Assert.False(Active("MatchingBg"));
            Assert.Equal("wait", BotMatch());   // the cancelled player is no longer waiting
            bot.Close();
            // The 300 ms pause lets the server drop the closed socket before the player queues
            // again.
            Thread.Sleep(300);

            // Enter on the still-selected match mode queues the player again; alone and with
            // MatchWaitSeconds 1, the game goes to Shoot11 and posts pkMatchid 57.
            Play.Press("enter");
            Assert.True(Play.UntilReal(() => Engine.SceneName == "Shoot11", 4));
            Assert.True(Play.UntilReal(() => server.StatsForms.Any(f => f.GetValueOrDefault("pkMatchid") == "57"), 3));
        }

        [Fact]
        public void EscTwiceWhileMatchingGoesOnWaitingSoEnterMatchesNoSecondTime()
        {
            server.MatchWaitSeconds = 3;
            Match();
            // Esc opens the dialog and Esc closes it; the Enter that follows leaves the player
            // queued only once, so after the 3-second wait it reaches Shoot11 alone.
            Play.Press("esc", "esc", "enter");
            Assert.True(Active("MatchingBg") && !Active("quiteMatchBg"));
            Assert.True(Play.UntilReal(() => Engine.SceneName != "MainScene", 6));
            Assert.Equal("Shoot11", Engine.SceneName);   // a lone player, not matched with itself
        }

        [Fact]
        public void LinesJoinedOrSplitByTheStreamAreEachRead()
        {
            // The match port is a plain socket here: two lines in one write, the second split over two writes.
            server.Stop(); server.MatchPort = 12509; server.Start();
            var port = new TcpListener(IPAddress.Loopback, 12508);
            port.Start();
            new Thread(() =>
            {
                using var c = port.AcceptSocket();
                // The first write holds the whole connect line and the start of the next one; the
                // rest arrives 300 ms later.
                c.Send(Encoding.UTF8.GetBytes("{\"service\":\"connect\",\"client_id\":\"1\"}\n{\"service\":"));
                Thread.Sleep(300);
                c.Send(Encoding.UTF8.GetBytes("\"wait\"}\n"));
                Thread.Sleep(3000);
            }) { IsBackground = true }.Start();
            // Match passes only if both lines were read whole.
            Match();
            port.Stop();
        }

        [Fact]
        public void TheOtherLeavingBeforeItsHeroShowsIsAWin()
        {
            Match();
            Assert.Equal("pk_matchd", BotMatch());
            Send(new { Action = "Init" });
            Got("start");
            Assert.True(Play.UntilReal(() => ShootScene.instance?.myPlayer != null, 5));
            // The socket leaves after start and before any Ready, so its hero never appears.
            bot.Close();
            Assert.True(Play.UntilReal(() => Shows("wolp: [win]"), 3));
        }

        [Fact]
        public void OnlineDuelTurnsHitsAndTheLosePage()
        {
            var s = Duel(6.9f);
            float me = s.myPlayer.transform.position.x;
            // The 20-second turn countdown shows in two digits and reads 19 after 1.05 s.
            Assert.True(Shows("decadeImage: [number2]") && Shows("unitImage: [number0]"));
            Pass(1.05f);
            Assert.True(Shows("decadeImage: [number1]") && Shows("unitImage: [number9]"));
            // Up raises the angle from 45 to 46 and Down restores it; 26 Left presses take power
            // from 50% to 24%.
            Play.Press("up");
            Assert.True(Shows("angleValue: 46"));
            Play.Press("down");
            for (int i = 0; i < 26; i++) Play.Press("left");
            Assert.True(Shows("angleValue: 45") && Shows("powerValue: 24%") && Shows("powerImage: [power] fill 0.24"));

            // The shell hits the other hero: the damage shows, the hero is knocked 2 to the right.
            Play.Press("enter");
            Assert.Equal(24, (int)Got("attacked")["power"]);
            Assert.True(Play.Until(() => s.harmShowText.gameObject.activeSelf && s.harmShowText.text == "-25", 3));
            Pass(3.1f);
            var damage = Got("damage");
            // 2p's hp falls from 100 to 75, and its x becomes me + 6.9 + 2 = me + 8.9 after the
            // knock-back.
            Assert.Equal(75, (int)damage["haters"]["2p_haters"]);
            Assert.Equal(me + 8.9f, float.Parse(((string)damage["mpos"]).Split(',')[0]), 1);
            Send(new { Action = "NewRound" });

            // The turn passes to 2p; 2p's bar shows 75 of 100.
            var exchange = Got("exchange_attack");
            Assert.Equal(1, (int)exchange["attack"]);
            // hps[1] is 2p's bar, which now reads 0.75.
            Assert.True(Play.UntilReal(() => !s.isMain && s.hps[1].fillAmount < 0.8f, 2));
            Assert.True(Play.UntilReal(() => JFSocket.GetInstance().wind == (int)exchange["wind"], 2));   // the new wind

            // 2p's shell hits back and knocks this hero 2 to the left; its damage ends the duel.
            Send(new { Action = "Attack", angle = -45, power = -28 });
            Assert.True(Play.UntilReal(() => s.harmShowText.gameObject.activeSelf, 3));
            Pass(2.1f);
            Assert.Equal(me - 2, s.myPlayer.transform.position.x, 1);
            // A damage of 100 ends the duel: game_over tells the socket it won, this side shows
            // the lose page with an empty bar, and result 2 is posted.
            Send(new { Action = "Damage", value = 100, fall = "0", mpos = me - 2 + ",-2,-1.33" });
            Assert.Equal("win", (string)Got("game_over")["result"]);
            Assert.True(Play.UntilReal(() => Shows("loseBg: [lose]") && Shows("hp1p: [hp] fill 0.00"), 2));
            Assert.True(Play.UntilReal(() => server.StatsForms.Any(f => f.GetValueOrDefault("result") == "2"), 3));

            Play.Press("enter");
            Assert.True(Play.Until(() => Engine.SceneName == "MainScene", 2));
        }

        [Fact]
        public void AMissBreaksTheFloorAndPassesTheTurn()
        {
            var s = Duel(20);
            // The map's pieces are the children of the first child, and a miss removes one of
            // them.
            var map = s.parent.GetChild(0);
            int pieces = map.childCount;
            Pass(1.05f);
            // At 24% the shell falls short of a hero 20 away and lands on the floor.
            for (int i = 0; i < 26; i++) Play.Press("left");
            Play.Press("enter");
            Assert.True(Play.Until(() => map.childCount < pieces, 3));
            Assert.True(map.childCount == pieces - 1 && !s.harmShowText.gameObject.activeSelf);
            var damage = Got("damage");
            Assert.Equal((0, 100), ((int)damage["value"], (int)damage["haters"]["2p_haters"]));
            Send(new { Action = "NewRound" });
            Assert.Equal(1, (int)Got("exchange_attack")["attack"]);
            Assert.True(Play.UntilReal(() => !s.isMain, 2));
        }

        [Fact]
        public void ATurnLeftToRunOutPassesAndTheOtherEscapingWins()
        {
            var s = Duel(20);
            // The countdown runs out within its 20 s, and the turn passes about a second later.
            Assert.True(Play.Until(() => Shows("centerImage: [number0]"), 20.5f));
            Pass(1.05f);
            Assert.Equal(1, (int)Got("exchange_attack")["attack"]);
            Assert.True(Play.UntilReal(() => !s.isMain, 2));

            // The other side escaping on its own turn is this side's win, posted as result 1.
            Send(new { Action = "Escape" });
            Assert.True(Play.UntilReal(() => Shows("wolp: [win]") && Shows("hp2p: [hp] fill 0.00"), 3));
            Assert.False(Shows("loseBg: [lose]"));
            Assert.True(Play.UntilReal(() => server.StatsForms.Any(f => f.GetValueOrDefault("result") == "1"), 3));
        }

        [Fact]
        public void EscapeOnItsOwnTurnLoses()
        {
            var s = Duel(20);
            Pass(1.05f);
            Play.Press("esc", "esc");   // a second Esc closes the dialog, and so does Enter on its first button
            Assert.False(Active("quiteGameBg"));
            Play.Press("esc", "enter");
            Assert.True(!Active("quiteGameBg") && s.isMain);
            Play.Press("esc");
            Assert.True(Active("quiteGameBg"));
            Play.Press("left", "enter");   // the left key moves to the second button
            // Giving up on its own turn tells the other side that it won, and this side shows the
            // lose page.
            Assert.Equal("win", (string)Got("game_over")["result"]);
            Assert.True(Play.UntilReal(() => Shows("loseBg: [lose]"), 2));
        }
    }
}
