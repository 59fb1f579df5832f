// Drives the game as the start does: its scenes, the engine loop and keys. Each test runs in a process of its own
// (test.sh), since the game keeps static state.
using Host;
using UnityEngine;

[assembly: Xunit.CollectionBehavior(DisableTestParallelization = true)]

namespace Game.Tests
{
    public static class Play
    {
        /// <summary>Registers the start's scenes and loads scene 0, as the start does.</summary>
        public static void Boot()
        {
            Scenes.RegisterAll();
            Engine.LoadScene(0);
        }

        /// <summary>Runs simulated frames until the condition holds; false if it did not within the seconds.</summary>
        public static bool Until(Func<bool> done, float seconds) => Engine.Simulate(seconds, done);

        /// <summary>Runs frames in real time, for waits on the network.</summary>
        public static bool UntilReal(Func<bool> done, float seconds)
        {
            var end = DateTime.UtcNow.AddSeconds(seconds);
            Engine.RunRealtime(() => done() || DateTime.UtcNow > end);
            return done();
        }

        /// <summary>Presses each key (up, down, left, right, enter, esc) with a few frames after it.</summary>
        public static void Press(params string[] keys)
        {
            foreach (var k in keys)
            {
                Engine.PressKey(k switch
                {
                    "up" => KeyCode.UpArrow, "down" => KeyCode.DownArrow, "left" => KeyCode.LeftArrow, "right" => KeyCode.RightArrow,
                    "enter" => KeyCode.Return, "esc" => KeyCode.Escape, _ => throw new ArgumentException(k),
                });
                Engine.Simulate(0.1f);
            }
        }

        /// <summary>What the renderer stand-in shows.</summary>
        public static List<string> Screen => Engine.Render();
    }
}
