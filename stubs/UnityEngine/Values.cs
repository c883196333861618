// Stand-in for the Unity engine: vectors, Quaternion.identity, Time, Input, Random, Debug and
// Application, as far as the game's scripts and the example host call them.
using System;

namespace UnityEngine
{
    public struct Vector2
    {
        public float x, y;
        public Vector2(float x, float y) { this.x = x; this.y = y; }
        public static Vector2 zero => new Vector2(0, 0);
        public static Vector2 up => new Vector2(0, 1);
        public static Vector2 left => new Vector2(-1, 0);
        public static Vector2 operator +(Vector2 a, Vector2 b) => new Vector2(a.x + b.x, a.y + b.y);
        public static Vector2 operator *(Vector2 a, float d) => new Vector2(a.x * d, a.y * d);
        public static Vector2 operator /(Vector2 a, float d) => new Vector2(a.x / d, a.y / d);
        public static Vector2 Scale(Vector2 a, Vector2 b) => new Vector2(a.x * b.x, a.y * b.y);
        public static implicit operator Vector3(Vector2 v) => new Vector3(v.x, v.y, 0);
        public static implicit operator Vector2(Vector3 v) => new Vector2(v.x, v.y);
    }

    public struct Vector3
    {
        public float x, y, z;
        public Vector3(float x, float y, float z) { this.x = x; this.y = y; this.z = z; }
        public static Vector3 right => new Vector3(1, 0, 0);
        public static Vector3 left => new Vector3(-1, 0, 0);
        public static Vector3 operator +(Vector3 a, Vector3 b) => new Vector3(a.x + b.x, a.y + b.y, a.z + b.z);
        public static Vector3 operator -(Vector3 a, Vector3 b) => new Vector3(a.x - b.x, a.y - b.y, a.z - b.z);
        public static Vector3 operator *(Vector3 a, float d) => new Vector3(a.x * d, a.y * d, a.z * d);
        public static Vector3 Scale(Vector3 a, Vector3 b) => new Vector3(a.x * b.x, a.y * b.y, a.z * b.z);
        public override string ToString() => $"({x:0.##}, {y:0.##})";
    }

    public struct Quaternion
    {
        public static Quaternion identity => new Quaternion();
    }

    public static class Time
    {
        /// <summary>
        /// A frame is 0.02 s of game time, scaled.
        /// </summary>
        internal const float frame = 0.02f;
        public static float timeScale = 1;
        /// <summary>
        /// Fixed here at 0.02 s times timeScale; Unity's deltaTime is the measured time of the last
        /// frame.
        /// </summary>
        public static float deltaTime => frame * timeScale;
    }

    public static class Input
    {
        /// <summary>
        /// Ignores button here, so any index reports the frame's one press, unlike Unity, which
        /// checks that button.
        /// </summary>
        public static bool GetMouseButtonDown(int button) => Engine.mouseDown;
    }

    public static class Random
    {
        static readonly System.Random random = new System.Random();

        /// <summary>
        /// max is excluded.
        /// </summary>
        public static int Range(int min, int max) => max <= min ? min : min + random.Next(max - min);

        /// <summary>
        /// Both ends are included.
        /// </summary>
        public static float Range(float min, float max) => min + (float)random.NextDouble() * (max - min);
    }

    public static class Debug
    {
        public static void Log(object message) => Console.WriteLine(message);
    }

    public static class Application
    {
        /// <summary>
        /// Raised by Quit; the host listens to it.
        /// </summary>
        public static event Action quitting;

        /// <summary>
        /// Only raises quitting here, unlike a built Unity player, which then exits.
        /// </summary>
        public static void Quit() => quitting?.Invoke();
    }
}
