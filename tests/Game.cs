using System.IO;
using System.Linq;
using RabbitGame.Core;
using RabbitGame.Core.Dirty;
using RabbitGame.Example;
using TMPro;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace RabbitGame.Tests
{
    // Loads the example's scenes and drives them with the example's own commands.
    public static class Game
    {
        public static StringWriter Log;

        /// <summary>
        /// Resets static state first, because static fields outlive scene loads and one test would
        /// leak into the next.
        /// </summary>
        public static void Start(int seed = 1, bool level = true)
        {
            DirtyManager.DirtyLevel = 0;
            Time.timeScale = 1f;
            // A fixed seed keeps the rabbit's random choices the same on every run.
            Random.InitState(seed);
            Log = new StringWriter();
            // Console output is captured so Logged can count the game's messages.
            System.Console.SetOut(Log);
            Program.Start();
            // The level loads two seconds after Play, so waiting 2.1 leaves 0.1 s of level time
            // already gone.
            if (level)
                Do("press PlayButton", "wait 2.1");
        }

        public static void Do(params string[] commands)
        {
            foreach (var command in commands)
                Program.Run(command);
        }

        // Waits in steps of half a second until the condition holds, at most the given seconds.
        public static bool WaitFor(System.Func<bool> condition, float seconds)
        {
            // Checks before each wait, so a condition already true costs no time; 30 seconds allow
            // at most 60 half-second steps.
            for (float waited = 0; !condition(); waited += 0.5f)
            {
                if (waited >= seconds)
                    return false;
                Do("wait 0.5");
            }
            return true;
        }

        public static GameObject Find(string name) => GameObject.Find(name);
        public static T Get<T>(string name) => Find(name).GetComponent<T>();
        public static string Text(string name) => Get<TMP_Text>(name).text;
        public static bool Shown(string name) => Find(name) != null;
        /// <summary>
        /// Counts matching lines, not occurrences, so a line with the text twice counts once.
        /// </summary>
        public static int Logged(string text) => Log.ToString().Split('\n').Count(l => l.Contains(text));
        public static ResourceStorage Stores => ResourceStorage.Instance;
        public static RabbitBrain Rabbit => Get<RabbitBrain>("Rabbit");
    }
}
