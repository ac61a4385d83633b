// Stand-in for the Unity engine: Application, Time, Random, Mathf, Debug, Vector3, Quaternion,
// Color, HideInInspector, SerializeField, AudioSource and AudioClip, with the members that the scripts use.
using System;

namespace UnityEngine
{
    public static class Application
    {
        /// <summary>The save folder; the host sets it.</summary>
        public static string persistentDataPath = ".";

        /// <summary>At the end of the frame every object not kept by DontDestroyOnLoad is destroyed
        /// and the scene registered under that name is built.</summary>
        public static void LoadLevel(string name) { Engine.pendingScene = name; }
    }

    public static class Time
    {
        public static float timeScale = 1;
        public static float deltaTime { get; internal set; }
        public static float realtimeSinceStartup { get; internal set; }
    }

    /// <summary>Starts from the same seed in every run, so that a run can be repeated.</summary>
    public static class Random
    {
        static System.Random generator = new System.Random(1);
        internal static void Seed() { generator = new System.Random(1); }

        /// <summary>min to max - 1.</summary>
        public static int Range(int min, int max) { return min < max ? generator.Next(min, max) : min; }

        /// <summary>min to max, both included.</summary>
        public static float Range(float min, float max)
        {
            return min + (max - min) * (float)(generator.Next() / (double)(int.MaxValue - 1));
        }
    }

    public static class Mathf
    {
        public static int Clamp(int value, int min, int max) { return value < min ? min : value > max ? max : value; }
        public static float Clamp(float value, float min, float max) { return value < min ? min : value > max ? max : value; }
    }

    public static class Debug
    {
        public static void Log(object message) { Console.WriteLine(message); }
    }

    public struct Vector3
    {
        public float x, y, z;
        public Vector3(float x, float y, float z) { this.x = x; this.y = y; this.z = z; }
        public static Vector3 operator +(Vector3 a, Vector3 b) { return new Vector3(a.x + b.x, a.y + b.y, a.z + b.z); }
        public static Vector3 operator -(Vector3 a, Vector3 b) { return new Vector3(a.x - b.x, a.y - b.y, a.z - b.z); }
        public static Vector3 operator *(Vector3 a, float d) { return new Vector3(a.x * d, a.y * d, a.z * d); }
        public static float Distance(Vector3 a, Vector3 b)
        {
            Vector3 d = a - b;
            return (float)Math.Sqrt(d.x * d.x + d.y * d.y + d.z * d.z);
        }
    }

    public struct Quaternion
    {
        public float x, y, z, w;
        public Quaternion(float x, float y, float z, float w) { this.x = x; this.y = y; this.z = z; this.w = w; }
        public static Quaternion identity { get { return new Quaternion(0, 0, 0, 1); } }
    }

    public struct Color
    {
        public float r, g, b, a;
        public Color(float r, float g, float b, float a) { this.r = r; this.g = g; this.b = b; this.a = a; }
        public static Color red { get { return new Color(1, 0, 0, 1); } }
        public static Color white { get { return new Color(1, 1, 1, 1); } }
        public static Color yellow { get { return new Color(1, 0.92f, 0.016f, 1); } }
        public override string ToString() { return string.Format("RGBA({0:F3}, {1:F3}, {2:F3}, {3:F3})", r, g, b, a); }
    }

    public class HideInInspector : Attribute { }
    public class SerializeField : Attribute { }

    /// <summary>A blank, named placeholder for a sound.</summary>
    public class AudioClip : Object { }

    /// <summary>Holds the clip it plays; no sound is made.</summary>
    public class AudioSource : Behaviour
    {
        public AudioClip clip;
        public void Play() { }
    }
}

namespace UnityEngine.Events
{
    public delegate void UnityAction();
}
