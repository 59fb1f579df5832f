/*
 * Runs the menu scene against an in-process game server. Start sets the version that the server
 * reports, boots, and waits in real time for the first hero portrait; the tests then press keys
 * and read screen lines and active objects. Dispose stops the server, and xUnit builds a new
 * instance for each test, so no server outlives its test. The failed-login test never starts the
 * server.
 */
using UnityEngine;
using Xunit;

namespace Game.Tests
{
    public class MenuTests : IDisposable
    {
        readonly GameServer.Server server = new GameServer.Server();

        public void Dispose() => server.Stop();

        /// <summary>
        /// With the default 0.2 no update notice shows, while another value such as 0.3 brings it
        /// up.
        /// </summary>
        void Start(string version = "0.2")
        {
            server.Version = version;
            server.Start();
            Play.Boot();
            // Real time rather than simulated frames, because login waits on the server's replies;
            // without a login the portraits never appear.
            Assert.True(Play.UntilReal(() => Engine.Find("touXiangTool(Clone)") != null, 10));
        }

        static MainScene Menu => MainScene.instance;
        static bool Shown(string name) => Engine.Find(name) is GameObject go && go.activeInHierarchy;
        /// <summary>
        /// Counts screen lines of the form "name: ..."; after login the three heroes give three
        /// touXiangTool(Clone) lines.
        /// </summary>
        static int Count(string name) => Play.Screen.Count(line => line.StartsWith(name + ":"));

        [Fact]
        public void FirstMenuLoadReadsTheFourTablesAndALaterLoadDoesNotReadThemAgain()
        {
            Start();
            Assert.Equal(125, GameConfigure.herosData.getHerosInfoForID("2").Hp);
            Assert.Equal(8, GameConfigure.mapData.maps.Count);
            Assert.Equal("Scene/Scene_5", GameConfigure.mapData.getMapInfoForID("5").luJing);
            Assert.NotNull(GameConfigure.barrierData.getBarInfoForID("8"));
            Assert.Equal(3, GameConfigure.windData.winds.Count);

            // A second pass through Loading must leave three portraits, not six, and a
            // controllable menu.
            Application.LoadLevel("Loading");
            Assert.True(Play.Until(() => Engine.SceneName == "MainScene" && Engine.Find("touXiangTool(Clone)") != null, 3));
            Assert.True(Engine.Find("MainScene").GetComponent<MainScene>().isControllable);
            Assert.Equal(3, Count("touXiangTool(Clone)"));
        }

        [Fact]
        public void LoginFillsMyInfoAndTheMenuShowsPortraitsPreviewAndNotice()
        {
            Start();
            Assert.Equal(new List<int> { 1, 2, 3 }, GameConfigure.myInfo.role_list);
            Assert.True(GameConfigure.myInfo.id > 0);
            var screen = Play.Screen;
            Assert.Contains("touXiangTool(Clone): [sunwukong] x1.3", screen);
            Assert.Contains("touXiangTool(Clone): [zhubajie]", screen);
            Assert.Contains("touXiangTool(Clone): [shaseng]", screen);
            Assert.NotNull(Engine.Find("Sunwukong(Clone)"));
            Assert.True(Shown("FankuiTanchaung"));
            Assert.False(Shown("UpdateVersionBg"));
        }

        [Fact]
        public void AnotherServerVersionShowsTheUpdateNoticeThatTwoEntersClear()
        {
            Start("0.3");
            Assert.True(Shown("UpdateVersionBg"));
            Play.Press("enter");
            Assert.False(Shown("UpdateVersionBg"));
            Assert.True(Shown("FankuiTanchaung"));
            Play.Press("enter");
            Assert.False(Shown("FankuiTanchaung"));
            Assert.True(GameInfo.isfankui);
        }

        [Fact]
        public void AFailedLoginLeavesTheMenuLocked()
        {
            Play.Boot();
            // The server was never started, so this condition never holds; it only lets two real
            // seconds pass for the login to fail.
            Play.UntilReal(() => false, 2);
            Assert.Equal("MainScene", Engine.SceneName);
            Assert.False(Menu.isControllable);
            // These keys would change the hero, move to the next mode and open the quit dialog,
            // but none has any effect while the menu is locked.
            Play.Press("right", "down", "esc");
            Assert.Equal(0, GameInfo.currentHero);
            Assert.Equal(0, Count("touXiangTool(Clone)"));
            Assert.False(Shown("quiteGameBg"));
        }

        [Fact]
        public void MainScriptPostsBeginThenAWaitHeartbeatEveryNineSeconds()
        {
            var log = new StringWriter();
            var stdout = Console.Out;
            // Captures console output to check the two logged start and sign-in lines, and
            // restores it in finally even when a wait fails.
            Console.SetOut(log);
            int Waits() => server.StatsForms.Count(f => f.GetValueOrDefault("state") == "wait");
            float first;
            try
            {
                server.Start();
                Play.Boot();
                Assert.True(Play.UntilReal(() => Waits() == 1, 10));
                first = Time.time;
                Assert.True(Play.UntilReal(() => Waits() == 2, 12));
            }
            finally { Console.SetOut(stdout); }
            // The bound allows one Engine.Step less than nine seconds, because Time.time is read
            // only on frames.
            Assert.True(Time.time - first >= 9 - Engine.Step, $"second wait after {Time.time - first} s");
            Assert.Contains(server.StatsForms, f => f.GetValueOrDefault("state") == "begin" && f["gameid"] == "31");
            Assert.Contains("Umeng start", log.ToString());
            Assert.Contains("Umeng sign-in", log.ToString());
        }

        [Fact]
        public void MenuKeysChooseHeroAndModeOpenThePanelsAndQuit()
        {
            Start();
            // The first Enter closes the notice that opens over the menu.
            Play.Press("enter");
            Assert.False(Shown("FankuiTanchaung"));

            // Right moves to the next hero: its portrait is enlarged to x1.3 and its model
            // replaces the previous one.
            Play.Press("right");
            Assert.Equal(1, GameInfo.currentHero);
            Assert.Contains("touXiangTool(Clone): [zhubajie] x1.3", Play.Screen);
            Assert.NotNull(Engine.Find("Zhubajie(Clone)"));
            Assert.Null(Engine.Find("Sunwukong(Clone)"));

            // Down moves from the match mode to the tutorial, enlarged to x1.1; Enter opens its
            // panel and a second Enter closes it.
            Play.Press("down");
            Assert.Contains("tutorial: [tutorial] x1.1", Play.Screen);
            Play.Press("enter");
            Assert.True(Shown("Xinshouyindao"));
            Play.Press("enter");
            Assert.False(Shown("Xinshouyindao"));
            Play.Press("enter", "esc");
            Assert.False(Shown("Xinshouyindao"));

            // The next mode down opens Yijinafankui, which Esc closes without opening the quit
            // dialog as well.
            Play.Press("down", "enter");
            Assert.True(Shown("Yijinafankui"));
            Play.Press("esc");
            Assert.False(Shown("Yijinafankui"));
            Assert.False(Shown("quiteGameBg"));

            Play.Press("esc");
            Assert.True(Shown("quiteGameBg"));
            // Left selects the quitting button; quitting also posts an end form, and
            // FinishRequests gives that post 3000 to complete.
            Play.Press("left", "enter");
            Assert.True(Engine.QuitRequested);
            Engine.FinishRequests(3000);
            Assert.Contains(server.StatsForms, f => f.GetValueOrDefault("state") == "end");
        }

        [Fact]
        public void EscTogglesTheQuitDialogAndItsFirstButtonClosesIt()
        {
            Start();
            // Enter clears the notice before Esc can open the dialog; Enter on its default first
            // button then closes it without quitting.
            Play.Press("enter", "esc");
            Assert.True(Shown("quiteGameBg"));
            Play.Press("esc");
            Assert.False(Shown("quiteGameBg"));
            Play.Press("esc");
            Assert.True(Shown("quiteGameBg"));
            Play.Press("enter");
            Assert.False(Shown("quiteGameBg"));
            Assert.False(Engine.QuitRequested);
        }
    }
}
