/*
 * Sets the match flags and client 2, boots, and checks in simulated time that Loading clears them,
 * opens MainScene after about one second, and that a new SceneSelect sends the game back to
 * Loading.
 */
using UnityEngine;
using Xunit;

namespace Game.Tests
{
    public class BootTests
    {
        [Fact]
        public void LoadingClearsTheMatchFlagsAndOpensTheMenuAfterOneSecond()
        {
            var socket = JFSocket.GetInstance();
            socket.exchange_attack = socket.disconnect = socket.goToAI = socket.goToAI1 = true;
            GameInfo.isfankui = false;
            GameInfo.client = 2;

            Play.Boot();
            // A wait of 0.9 s falls short of the one-second switch, so Loading still shows.
            Play.Until(() => false, 0.9f);
            Assert.Equal("Loading", Engine.SceneName);
            Assert.True(GameInfo.isfankui);
            Assert.False(socket.exchange_attack || socket.disconnect || socket.goToAI || socket.goToAI1);
            Assert.Equal(0, GameInfo.client);

            Assert.True(Play.Until(() => Engine.SceneName == "MainScene", 0.2f));

            new GameObject("select").AddComponent<SceneSelect>();
            Assert.True(Play.Until(() => Engine.SceneName == "Loading", 0.1f));
        }
    }
}
