// The start: builds the scenes, loads scene 0, runs the frame loop in real time and turns typed words into keys.
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Threading;
using UnityEngine;

namespace Host
{
    /// <summary>
    /// The reader thread never touches the engine directly. It hands work to the frame loop through
    /// a queue, so all engine calls stay on the loop thread.
    /// </summary>
    public static class Program
    {
        /// <summary>
        /// Maps typed words to keys. A word not in this map and not a command is reported as
        /// unknown.
        /// </summary>
        static readonly Dictionary<string, KeyCode> keys = new Dictionary<string, KeyCode>
        {
            ["up"] = KeyCode.UpArrow, ["down"] = KeyCode.DownArrow, ["left"] = KeyCode.LeftArrow, ["right"] = KeyCode.RightArrow,
            ["enter"] = KeyCode.Return, ["esc"] = KeyCode.Escape, ["menu"] = KeyCode.Menu,
        };

        /// <summary>
        /// The reader starts only after scene 0 has loaded.
        /// </summary>
        public static void Main()
        {
            Scenes.RegisterAll();
            // Work for the loop thread, in order; an entry that returns true lets a frame pass before the next one.
            var onLoop = new ConcurrentQueue<Func<bool>>();
            // Set by the reader once input ends or quit is typed, and read by the frame loop to
            // decide when it is done.
            bool ended = false;
            var reader = new Thread(() =>
            {
                string line;
                // ReadLine gives null at the end of input, which ends the reader as quit does.
                while ((line = Console.ReadLine()) != null)
                {
                    var words = line.Trim().Split(' ', StringSplitOptions.RemoveEmptyEntries);
                    if (words.Length == 0) continue;
                    if (words[0] == "quit") break;
                    // Sleeping blocks only the reader, so frames keep running while later words
                    // wait. A wait with a missing or unparsable number falls through and is
                    // reported as an unknown word.
                    if (words[0] == "wait" && words.Length > 1 && double.TryParse(words[1], out var seconds)) Thread.Sleep(TimeSpan.FromSeconds(seconds));
                    else if (words[0] == "look") { var shown = new ManualResetEventSlim(); onLoop.Enqueue(() => { Look(); shown.Set(); return false; }); shown.Wait(); }
                    else if (keys.TryGetValue(words[0], out var key)) onLoop.Enqueue(() => { Engine.PressKey(key); return true; });
                    else Console.WriteLine("unknown word: " + words[0] + " (up down left right enter esc menu, wait N, look, quit)");
                }
                ended = true;
            }) { IsBackground = true };
            Engine.LoadScene(0);
            reader.Start();
            // Each frame runs queued actions until one presses a key. For example, lines "up" then
            // "down" press up on one frame and down on the next, while a look runs in the same
            // frame as whatever follows it.
            Engine.RunRealtime(() =>
            {
                bool framePending = false;
                while (!framePending && onLoop.TryDequeue(out var action)) framePending = action();
                // This is true only when input has ended, nothing is queued and this frame pressed
                // no key, so the frame that handles the last key is never reported as the final
                // one.
                return ended && onLoop.IsEmpty && !framePending;
            });
            Engine.FinishRequests(5000);
        }

        /// <summary>
        /// Runs on the loop thread, queued from the reader. The reader waits for it to finish, so
        /// the screen is printed before the next line is read.
        /// </summary>
        static void Look()
        {
            Console.WriteLine("---- screen (" + Engine.SceneName + ") ----");
            foreach (var line in Engine.Render()) Console.WriteLine("  " + line);
            Console.WriteLine("----");
        }
    }
}
