// Stand-in for Unity (UnityEngine): vectors, time, input, random, debug output, attributes and yield instructions.
using System;

namespace UnityEngine
{
    public struct Vector3
    {
        public float x, y, z;
        public Vector3(float x, float y, float z) { this.x = x; this.y = y; this.z = z; }
        public static Vector3 zero => new Vector3(0, 0, 0);
        public static Vector3 one => new Vector3(1, 1, 1);
        public static Vector3 right => new Vector3(1, 0, 0);
        public static Vector3 forward => new Vector3(0, 0, 1);
        public float magnitude => (float)Math.Sqrt(x * x + y * y + z * z);
        public static Vector3 operator +(Vector3 a, Vector3 b) => new Vector3(a.x + b.x, a.y + b.y, a.z + b.z);
        public static Vector3 operator -(Vector3 a, Vector3 b) => new Vector3(a.x - b.x, a.y - b.y, a.z - b.z);
        public static Vector3 operator *(Vector3 a, float d) => new Vector3(a.x * d, a.y * d, a.z * d);
        public static Vector3 operator *(float d, Vector3 a) => a * d;
        public override string ToString() => $"({x:F2}, {y:F2}, {z:F2})";
    }

    public struct Vector2
    {
        public float x, y;
        public Vector2(float x, float y) { this.x = x; this.y = y; }
        public static float Distance(Vector2 a, Vector2 b) => (float)Math.Sqrt((a.x - b.x) * (a.x - b.x) + (a.y - b.y) * (a.y - b.y));
    }

    public struct Quaternion
    {
        public float x, y, z, w;
        public static Quaternion identity => new Quaternion { w = 1 };
    }

    public struct Color
    {
        public float r, g, b, a;
        public Color(float r, float g, float b, float a = 1f) { this.r = r; this.g = g; this.b = b; this.a = a; }
        public static Color red => new Color(1, 0, 0);
        public static Color white => new Color(1, 1, 1);
    }

    public struct LayerMask
    {
        public int value;
        public static implicit operator int(LayerMask mask) => mask.value;
        public static implicit operator LayerMask(int value) => new LayerMask { value = value };
    }

    public static class Mathf
    {
        public static int FloorToInt(float f) => (int)Math.Floor(f);
        public static float Max(float a, float b) => Math.Max(a, b);
        public static float Sign(float f) => f >= 0f ? 1f : -1f;
    }

    public static class Time
    {
        internal static double now;
        public static float timeScale = 1f;
        public static float deltaTime { get; internal set; }
        public static float time => (float)now;
        public static int frameCount { get; internal set; }
    }

    public static class Screen
    {
        /// <summary>
        /// Unity reports the real display size, but this stub always returns 1920 by 1080.
        /// </summary>
        public static int width => 1920;
        public static int height => 1080;
    }

    public enum KeyCode
    {
        None,
        Escape,
        Space,
        Return
    }

    // The host says what happens in the next frame; each event is true for exactly that frame.
    public static class Input
    {
        private static bool down, up, nextDown, nextUp;
        private static KeyCode key, nextKey;
        public static Vector3 mousePosition { get; set; }

        public static void SetMouseButton(bool pressed)
        {
            if (pressed) nextDown = true;
            else nextUp = true;
        }

        public static void PressKey(KeyCode code) => nextKey = code;
        /// <summary>
        /// Only button 0 can report a press or release here, while Unity also tracks buttons 1 and
        /// 2.
        /// </summary>
        public static bool GetMouseButtonDown(int button) => button == 0 && down;
        public static bool GetMouseButtonUp(int button) => button == 0 && up;
        public static bool GetKeyDown(KeyCode code) => code != KeyCode.None && key == code;

        internal static void BeginFrame()
        {
            (down, up, key) = (nextDown, nextUp, nextKey);
            (nextDown, nextUp, nextKey) = (false, false, KeyCode.None);
        }

        internal static void EndFrame() => (down, up, key) = (false, false, KeyCode.None);
    }

    public static class Random
    {
        private static System.Random random = new System.Random();
        public static void InitState(int seed) => random = new System.Random(seed);
        public static int Range(int minInclusive, int maxExclusive) => maxExclusive <= minInclusive ? minInclusive : random.Next(minInclusive, maxExclusive);
        public static float Range(float minInclusive, float maxInclusive) => minInclusive + (maxInclusive - minInclusive) * (float)random.NextDouble();
    }

    public static class Debug
    {
        public static void Log(object message) => Console.WriteLine(message);
        /// <summary>
        /// Unity logs this as an error, but this stub prints it exactly like Log.
        /// </summary>
        public static void LogError(object message) => Console.WriteLine(message);
        /// <summary>
        /// Unity draws a line in the Scene view, but this stub's empty body draws nothing.
        /// </summary>
        public static void DrawRay(Vector3 start, Vector3 dir, Color color) { }
    }

    public class YieldInstruction
    {
    }

    public sealed class WaitForSeconds : YieldInstruction
    {
        internal readonly float seconds;
        public WaitForSeconds(float seconds) => this.seconds = seconds;
    }

    public sealed class WaitUntil
    {
        internal readonly Func<bool> predicate;
        public WaitUntil(Func<bool> predicate) => this.predicate = predicate;
    }

    [AttributeUsage(AttributeTargets.Field)]
    public sealed class SerializeField : Attribute
    {
    }

    [AttributeUsage(AttributeTargets.Field)]
    public sealed class HeaderAttribute : Attribute
    {
        /// <summary>
        /// The header text is ignored, while Unity shows it above the field in the Inspector.
        /// </summary>
        public HeaderAttribute(string header) { }
    }

    [AttributeUsage(AttributeTargets.Field)]
    public sealed class TextAreaAttribute : Attribute
    {
        public TextAreaAttribute(int minLines, int maxLines) { }
    }

    [AttributeUsage(AttributeTargets.Class)]
    public sealed class RequireComponent : Attribute
    {
        /// <summary>
        /// The given type is ignored, while Unity adds that required component to the object.
        /// </summary>
        public RequireComponent(Type requiredComponent) { }
    }
}
