/*
 * Plays the computer duel in simulated time. Duel reaches the menu, sets hero 0 and seed 12, loads
 * Shoot11 and waits for the first turn's sound. FireAt then searches angle and power for a shot
 * that lands near a point, presses the keys that set them, and fires. The tests read hp, screen
 * lines, sounds and positions to check hits, the computer's answer, the quit dialog, the bar's
 * limit and a fall.
 */
using UnityEngine;
using Xunit;

namespace Game.Tests
{
    // The computer duel (J8) through the start's Shoot11 scene. Seed 12: map 3, sunwukong on the left at x -28.9
    // (over the joint of two floor pieces), shaseng on the right; the player's turn comes first.
    public class Shoot11Tests
    {
        /// <summary>Boots to the menu (MainScript then exists), loads Shoot11 with sunwukong, and waits for the first turn.</summary>
        static GameController Duel()
        {
            Play.Boot();
            Assert.True(Play.Until(() => MainScript.instance != null, 2));
            GameInfo.currentHero = 0;
            // The seed is set before loading, so each run gets the same map and starting places.
            UnityEngine.Random.InitState(12);
            Application.LoadLevel("Shoot11");
            Assert.True(Play.Until(() => ObjectInfo._instance?.soundEffectAuido.clip?.name == "huihekaishi", 10), "the first turn starts with its sound");
            Assert.Equal("sunwukong", GameController._instance.player.name);
            return GameController._instance;
        }

        /// <summary>
        /// Turns the angle (up, down) and the power bar (left, right) to the setting whose shot, flown as the physics
        /// flies it, comes down nearest to (x, y), at an angle of at most maxAngle, and fires.
        /// </summary>
        static void FireAt(float x, float y, int maxAngle = 90)
        {
            var g = GameController._instance;
            var from = PlayerController._instance.shootPos.transform.position;
            // side is +1 when posCount is 1 and -1 otherwise, so the x velocity points the way
            // this hero fires; the search works around the bar's current fill.
            float side = g.posCount == 1 ? 1 : -1, fill = ObjectInfo._instance.powerImage.fillAmount, best = float.MaxValue;
            int angle = 0, steps = 0;
            // Tries every whole angle from -45 to maxAngle, and every bar setting from 0.20 below
            // the current fill up to just under full, in steps of 0.01.
            for (int a = -45; a <= maxAngle; a++)
                for (int n = -20; fill + n * 0.01f < 1; n++)
                {
                    // The power the search assumes for a fill: 0.3 gives 30 and each 0.1 adds 2.5,
                    // so 0.5 gives 35 and 0.99 gives 47.25.
                    float power = 30 + (fill + n * 0.01f - 0.3f) * 25;
                    var v = new Vector3(side * power * Mathf.Cos(a * Mathf.Deg2Rad), power * Mathf.Sin(a * Mathf.Deg2Rad), 0);
                    var p = from;
                    // Steps the shell with gravity 30 and the engine's frame step until it is
                    // falling and at or below the target height; only x is compared there.
                    while (v.y > 0 || p.y > y) { v.y -= 30 * Engine.Step; p += v * Engine.Step; }
                    if (Mathf.Abs(p.x - x) < best) { best = Mathf.Abs(p.x - x); angle = a; steps = n; }
                }
            // Presses Up or Down once per degree from the current angle, and Right or Left once
            // per 0.01 of the bar, as the search assumes.
            for (int i = (int)g.angle; i != angle; i += i < angle ? 1 : -1) Engine.PressKey(i < angle ? KeyCode.UpArrow : KeyCode.DownArrow);
            for (int i = 0; i != steps; i += steps > 0 ? 1 : -1) Engine.PressKey(steps > 0 ? KeyCode.RightArrow : KeyCode.LeftArrow);
            Play.Press("enter");
        }

        static bool Shown(string line) => Play.Screen.Exists(l => l.StartsWith(line));

        [Fact]
        public void APlayersHitLowersTheEnemysHpAndPassesTheTurnAndTheComputersShotComesBack()
        {
            var g = Duel();
            var enemy = EnemyController._instance;
            var at = enemy.transform.position;
            // Aims just left of and above the enemy's origin, at its head.
            FireAt(at.x - 0.6f, at.y + 1.5f);
            Assert.True(Play.Until(() => Shown("harmShowText: -25"), 4), "a head hit by sunwukong: -25");
            // An hp of 85 after a 25-point hit means 110 before it, and 85/110 ≈ 0.77 is the bar's
            // fill.
            Assert.Equal(85, enemy.hp);
            Assert.True(Shown("rightHpImage: [hp] fill 0.77"));
            Assert.True(Play.Until(() => enemy.transform.position.x == at.x + 2, 3), "knocked back");

            // The camera following an EnemyShellMove marks the computer's shot, and its target
            // clearing marks the landing.
            Assert.True(Play.Until(() => CameraController._instance.targetPos?.GetComponent<EnemyShellMove>() != null, 8), "the computer fires");
            Assert.True(Play.Until(() => !CameraController._instance.targetPos, 5), "its shell lands");
            Assert.True(Play.Until(() => Shown("valueBg: [valueBg]") && g.esc, 5), "the player's turn again");
            Assert.False(Shown("feng_you0:"), "the wind changed");
        }

        [Fact]
        public void AShellMeetingHeadAndTrunkAtOnceHarmsOnceAndTheDeathClipPlaysOnTheEnemysSource()
        {
            Duel();
            var enemy = EnemyController._instance;
            // With 25 hp left, one 25-point head hit is exactly lethal.
            enemy.hp = 25; // the duel's last hit
            var at = enemy.transform.position;
            // A low shot that comes in from the side at the height where the head meets the trunk.
            FireAt(at.x - 0.75f, at.y + 1, 30);
            Assert.True(Play.Until(() => enemy.hp < 25, 4), "the shell hits");
            // Half a second more gives a second harm from the same shell time to land before hp
            // and the text are read.
            Play.Until(() => false, 0.5f);
            Assert.Equal(0, enemy.hp);
            Assert.True(Shown("harmShowText: -25"), "the head's damage alone is shown");
            Assert.Equal("DeadMusic", ObjectInfo._instance.enemyAudio.clip.name);
            Assert.True(ObjectInfo._instance.enemyAudio.isPlaying, "the death clip plays");
        }

        [Fact]
        public void EscOpensTheQuitDialogWhoseSecondButtonGoesOnAndWhoseFirstGivesUp()
        {
            var server = new GameServer.Server();
            server.Start();
            try
            {
                Duel();
                // Esc opens the dialog and right moves to the second button; Enter on that button
                // closes the dialog and the duel goes on.
                Play.Press("esc", "right", "enter");
                Assert.False(Shown("quiteGameBg:"));
                Play.Press("esc");
                Assert.True(Shown("quiteGameBg:"));
                // Moving left to the first button gives up: hp drops to 0, the lose page shows,
                // and result 2 is posted to the server started above.
                Play.Press("left", "enter");
                Assert.True(Play.Until(() => Shown("restGameBg: [lose]"), 1));
                Assert.Equal(0, PlayerController._instance.hp);
                Assert.True(Play.UntilReal(() => server.StatsForms.Exists(f => f.GetValueOrDefault("result") == "2"), 5), "the result is posted");
                Play.Press("enter");
                Assert.True(Play.Until(() => Engine.SceneName == "MainScene", 2));
            }
            finally { server.Stop(); }
        }

        [Fact]
        public void ATurnLeftToRunOutPassesToTheComputerAndThePowerBarStopsAtFull()
        {
            Duel();
            // Presses up to 60 times to fill the bar, then once more to show that it stays at 1.
            for (int i = 0; i < 60 && ObjectInfo._instance.powerImage.fillAmount < 1; i++) Engine.PressKey(KeyCode.RightArrow);
            Play.Press("right");
            Assert.Equal(1f, ObjectInfo._instance.powerImage.fillAmount);
            Assert.True(Shown("powerValue: 100%"), "the bar stops at full");
            Assert.True(Play.Until(() => Shown("centerImage: [number0]"), 22), "the countdown runs out");
            Assert.True(Play.Until(() => CameraController._instance.targetPos?.GetComponent<EnemyShellMove>() != null, 8), "the computer fires");
        }

        [Fact]
        public void AHeroOverTheFloorItsShotBrokeFallsBelowMinusSixAndLoses()
        {
            var g = Duel();
            // A shot at the hero's own x, aimed far below, breaks the floor under it.
            FireAt(g.player.transform.position.x, -20);
            Assert.True(Play.Until(() => g.player.transform.position.y <= -6, 6), "falls through the gap");
            Assert.Equal(0, PlayerController._instance.hp);
            Assert.True(Play.Until(() => Shown("restGameBg: [lose]"), 1));
            Assert.True(Shown("leftHpImage: [hp] fill 0.00"));
            // A loss sets GameInfo.result to 2, the value posted in the give-up test.
            Assert.Equal(2, GameInfo.result);
        }
    }
}
