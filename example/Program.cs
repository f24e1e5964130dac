/*
 * Replays a script of input commands on the game without a window: Main starts the first scene,
 * then passes each line of standard input to Run until input ends. Run reads a command word and
 * its arguments, sets the simulated mouse, key or UI event, and then advances the engine by frames
 * of FrameTime seconds. Targets are either X,Y screen pixels or object names, found among the
 * active objects in the order that look prints them.
 */
using System;
using System.Globalization;
using System.Linq;
using TMPro;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.SceneManagement;

namespace RabbitGame.Example
{
    // Does Unity's part: loads "MainMenu", runs the frames and turns the commands read from standard input into input.
    public static class Program
    {
        public const float FrameTime = 0.02f;

        public static void Main()
        {
            Start();
            string line;
            while ((line = Console.ReadLine()) != null)
                Run(line);
        }

        // Loads "MainMenu" with the mouse at the screen's centre.
        public static void Start()
        {
            Scenes.Register();
            Input.mousePosition = new Vector3(Screen.width / 2f, Screen.height / 2f, 0f);
            // LoadScene only queues the load; the frame below builds the scene, because
            // Engine.Frame loads a pending scene first.
            SceneManager.LoadScene("MainMenu");
            Engine.Frame(FrameTime);
        }

        public static void Run(string line)
        {
            // Repeated spaces give no empty words. A blank line gives no words at all, so
            // FirstOrDefault is null and the line does nothing.
            var words = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
            // The filter below catches what a malformed line raises: a missing word, an unreadable
            // number, an unknown KeyCode name or an object Find cannot find. Any other exception
            // leaves Main.
            try
            {
                switch (words.FirstOrDefault())
                {
                    case null:
                        break;
                    case "wait":
                        // Seconds become whole frames: 0.5 / 0.02 = 25 frames. 0.03 gives 1.5,
                        // rounded to 2. 0.01 gives 0.5, which rounds to even, so 0 frames.
                        for (int i = (int)Math.Round(float.Parse(words[1], CultureInfo.InvariantCulture) / FrameTime); i > 0; i--)
                            Engine.Frame(FrameTime);
                        break;
                    case "move":
                        Input.mousePosition = Point(words[1]);
                        Engine.Frame(FrameTime);
                        break;
                    case "click":
                        Input.mousePosition = Point(words[1]);
                        Mouse(true);
                        Mouse(false);
                        break;
                    case "drag":
                        // Takes three frames: the button goes down at from, then a frame runs with
                        // the button held at to, then the button is released.
                        var (from, to) = (Point(words[1]), Point(words[2]));
                        Input.mousePosition = from;
                        Mouse(true);
                        Input.mousePosition = to;
                        Engine.Frame(FrameTime);
                        Mouse(false);
                        break;
                    case "key":
                        Input.PressKey(Enum.Parse<KeyCode>(words[1]));
                        Engine.Frame(FrameTime);
                        break;
                    case "press":
                        // Sends the events straight to the named object through EventSystem.Click,
                        // with no ray cast from the mouse position.
                        EventSystem.Click(Find(words[1]));
                        Engine.Frame(FrameTime);
                        break;
                    case "uidrag":
                        EventSystem.Drag(Find(words[1]), Find(words[2]));
                        Engine.Frame(FrameTime);
                        break;
                    case "look":
                        foreach (var root in SceneManager.GetActiveScene().GetRootGameObjects().Where(g => g.activeSelf))
                            Look(root.transform, 0);
                        break;
                    default:
                        Console.WriteLine($"Unknown command: {line}");
                        break;
                }
            }
            catch (Exception e) when (e is ArgumentException || e is FormatException || e is IndexOutOfRangeException || e is OverflowException)
            {
                Console.WriteLine($"Cannot read '{line}': {e.Message}");
            }
        }

        /// <summary>
        /// Each change of button state gets a frame of its own, so a click is a down frame followed
        /// by an up frame.
        /// </summary>
        private static void Mouse(bool pressed)
        {
            Input.SetMouseButton(pressed);
            Engine.Frame(FrameTime);
        }

        // NAME, or NAME#N: the N-th active object of that name, counted from 1 in the order look prints them.
        private static GameObject Find(string target)
        {
            var parts = target.Split('#');
            // door#2 gives n = 2 and the second match. door#0 asks for index -1, finds nothing and
            // throws.
            var n = parts.Length == 2 ? int.Parse(parts[1], CultureInfo.InvariantCulture) : 1;
            return Engine.ActiveObjects().Where(g => g.name == parts[0]).ElementAtOrDefault(n - 1)
                ?? throw new ArgumentException($"no active object {target}");
        }

        // X,Y in screen pixels, or the screen point of an active object's collider centre.
        private static Vector3 Point(string target)
        {
            var xy = target.Split(',');
            // Exactly one comma means pixel coordinates, so "3,4" is the point (3, 4); anything
            // else is taken as an object name.
            if (xy.Length == 2)
                return new Vector3(float.Parse(xy[0], CultureInfo.InvariantCulture), float.Parse(xy[1], CultureInfo.InvariantCulture), 0f);
            return ScreenPoint(Find(target));
        }

        private static Vector3 ScreenPoint(GameObject go)
        {
            var box = go.GetComponent<BoxCollider>();
            // Without a BoxCollider, the object's own position is used. z is dropped so that the
            // result is a plain screen point.
            var screen = Camera.main.WorldToScreenPoint(go.transform.position + (box?.center ?? Vector3.zero));
            return new Vector3(screen.x, screen.y, 0f);
        }

        private static void Look(Transform t, int depth)
        {
            var text = t.GetComponent<TMP_Text>();
            // Two spaces per level of depth, then the name and any TMP text in quotes, for example
            // `  Play "Start"` at depth 1.
            var line = new string(' ', 2 * depth) + t.name + (text != null ? $" \"{text.text}\"" : "");
            // The is-var pattern only names the point. F0 rounds it, so 480.6,300.2 prints as
            // 481,300.
            if (t.GetComponent<BoxCollider>() != null && ScreenPoint(t.gameObject) is var point)
                line += $" {point.x:F0},{point.y:F0}";
            Console.WriteLine(line);
            foreach (Transform child in t)
                if (child.gameObject.activeSelf)
                    Look(child, depth + 1);
        }
    }
}
