// A plain stand-in for the Unity engine's value types, components and static services that the
// game's code calls: maths, physics bodies (no simulation), cameras, particles, audio (printed, not
// played), input, the screen, the immediate-mode GUI, logging and the application.
using System;
using System.IO;

namespace UnityEngine
{
    #region Values

    public struct Vector2
    {
        public float x, y;

        public Vector2(float i_X, float i_Y) { x = i_X; y = i_Y; }

        public static Vector2 zero => new Vector2(0, 0);
        public static Vector2 up => new Vector2(0, 1);

        public static Vector2 operator +(Vector2 i_A, Vector2 i_B) => new Vector2(i_A.x + i_B.x, i_A.y + i_B.y);
        public static Vector2 operator -(Vector2 i_A, Vector2 i_B) => new Vector2(i_A.x - i_B.x, i_A.y - i_B.y);
        public static Vector2 operator *(Vector2 i_A, float i_F) => new Vector2(i_A.x * i_F, i_A.y * i_F);
        public static implicit operator Vector3(Vector2 i_V) => new Vector3(i_V.x, i_V.y, 0);
        public static implicit operator Vector2(Vector3 i_V) => new Vector2(i_V.x, i_V.y);
    }

    public struct Vector3
    {
        public float x, y, z;

        public Vector3(float i_X, float i_Y, float i_Z) { x = i_X; y = i_Y; z = i_Z; }

        public static Vector3 zero => new Vector3(0, 0, 0);
        public static Vector3 one => new Vector3(1, 1, 1);
        public static Vector3 up => new Vector3(0, 1, 0);
        public static Vector3 down => new Vector3(0, -1, 0);
        public static Vector3 right => new Vector3(1, 0, 0);
        public static Vector3 forward => new Vector3(0, 0, 1);

        public static Vector3 operator +(Vector3 i_A, Vector3 i_B) => new Vector3(i_A.x + i_B.x, i_A.y + i_B.y, i_A.z + i_B.z);
        public static Vector3 operator -(Vector3 i_A, Vector3 i_B) => new Vector3(i_A.x - i_B.x, i_A.y - i_B.y, i_A.z - i_B.z);
        public static Vector3 operator *(Vector3 i_A, float i_F) => new Vector3(i_A.x * i_F, i_A.y * i_F, i_A.z * i_F);
        public static Vector3 operator *(float i_F, Vector3 i_A) => i_A * i_F;

        public static Vector3 Lerp(Vector3 i_A, Vector3 i_B, float i_T) => i_A + (i_B - i_A) * Mathf.Clamp01(i_T);
    }

    /// <summary> A plain stand-in that keeps the Euler angles it was made from. </summary>
    public struct Quaternion
    {
        public Vector3 eulerAngles;

        public static Quaternion identity => new Quaternion();
        /// <summary> The angles read back as Unity gives them, each in [0, 360). </summary>
        public static Quaternion Euler(Vector3 i_Euler) => new Quaternion { eulerAngles = new Vector3(Mathf.Wrap(i_Euler.x), Mathf.Wrap(i_Euler.y), Mathf.Wrap(i_Euler.z)) };
        public static Quaternion Lerp(Quaternion i_A, Quaternion i_B, float i_T) => Euler(Vector3.Lerp(i_A.eulerAngles, i_B.eulerAngles, i_T));
    }

    public struct Color
    {
        public float r, g, b, a;

        public Color(float i_R, float i_G, float i_B, float i_A) { r = i_R; g = i_G; b = i_B; a = i_A; }
    }

    public struct Rect
    {
        public float x, y, width, height;

        public Rect(float i_X, float i_Y, float i_Width, float i_Height) { x = i_X; y = i_Y; width = i_Width; height = i_Height; }
    }

    public static class Mathf
    {
        public static float Clamp01(float i_Value) => Math.Clamp(i_Value, 0f, 1f);
        public static float Lerp(float i_A, float i_B, float i_T) => i_A + (i_B - i_A) * Clamp01(i_T);
        /// <summary> The angle in [0, 360). </summary>
        internal static float Wrap(float i_Angle) => (i_Angle % 360f + 360f) % 360f;
        public static int Max(int i_A, int i_B) => Math.Max(i_A, i_B);
        public static int Min(int i_A, int i_B) => Math.Min(i_A, i_B);
        /// <summary> The shortest signed difference from i_Current to i_Target, in (-180, 180]. </summary>
        public static float DeltaAngle(float i_Current, float i_Target)
        {
            float delta = Wrap(i_Target - i_Current);
            return delta > 180f ? delta - 360f : delta;
        }
    }

    public static class Random
    {
        private static readonly System.Random s_Random = new System.Random();

        /// <summary> The upper bound is excluded. </summary>
        public static int Range(int i_Min, int i_Max) => s_Random.Next(i_Min, i_Max);
        public static float Range(float i_Min, float i_Max) => i_Min + (float)s_Random.NextDouble() * (i_Max - i_Min);
    }

    #endregion

    #region Components

    public static class Physics
    {
        public static Vector3 gravity = new Vector3(0, -9.81f, 0);
    }

    /// <summary> Keeps what it is told; nothing moves it. </summary>
    public class Rigidbody : Component
    {
        public Vector3 velocity;
        public Vector3 angularVelocity;
        public bool isKinematic;
        public bool useGravity = true;

        public void AddForce(Vector3 i_Force) => velocity += i_Force * Time.k_Frame;
    }

    public class Collider : Component
    {
        public bool enabled = true;
    }

    public class BoxCollider : Collider { }
    public class MeshCollider : Collider { }
    public class MeshRenderer : Component { }
    public class Camera : Behaviour { }

    /// <summary> What the host hands to OnCollisionEnter. </summary>
    public class Collision
    {
        public Collision(Collider i_Collider) => collider = i_Collider;
        public Collider collider { get; }
    }

    public class ParticleSystem : Component
    {
        public bool isPlaying { get; private set; }
        public void Play() => isPlaying = true;
    }

    public class ScriptableObject : Object { }

    public class Sprite : Object { }
    public class AudioClip : Object { }

    /// <summary> Prints the clip it would play. </summary>
    public class AudioSource : Behaviour
    {
        public AudioClip clip;
        public bool loop;

        public void Play() => PlayOneShot(clip);
        public void PlayOneShot(AudioClip i_Clip) => Console.WriteLine("sound: " + i_Clip?.name);
    }

    #endregion

    #region Services

    public static class Debug
    {
        public static void Log(object i_Message) => Console.WriteLine(i_Message);
        public static void LogError(object i_Message) => Console.WriteLine("error: " + i_Message);
    }

    public static class Application
    {
        /// <summary> The folder named by PERSISTENT_DATA_PATH, else one under the user's data folder. </summary>
        public static string persistentDataPath => Environment.GetEnvironmentVariable("PERSISTENT_DATA_PATH")
            ?? Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData), "game-data");

        public static void OpenURL(string i_Url) => Console.WriteLine("open: " + i_Url);
        public static void Quit() => Host.QuitRequested = true;
    }

    public enum KeyCode { Space }

    public static class Input
    {
        public static bool GetKeyDown(KeyCode i_Key) => Host.s_Keys.Contains(i_Key);
    }

    public static class Screen
    {
        public static int width => 1080;
        public static int height => 1920;
    }

    public enum TextAnchor { UpperLeft }

    public class GUIStyleState
    {
        public Color textColor;
    }

    public class GUIStyle
    {
        public TextAnchor alignment;
        public int fontSize;
        public GUIStyleState normal = new GUIStyleState();
    }

    public static class GUI
    {
        /// <summary> The last text drawn, since nothing is drawn. </summary>
        public static string LastLabel { get; private set; }

        public static void Label(Rect i_Rect, string i_Text, GUIStyle i_Style) => LastLabel = i_Text;
    }

    #endregion

    #region Attributes

    public class HeaderAttribute : Attribute { public HeaderAttribute(string i_Header) { } }
    public class TooltipAttribute : Attribute { public TooltipAttribute(string i_Tooltip) { } }
    public class SerializeField : Attribute { }
    public class CreateAssetMenuAttribute : Attribute { public string menuName; }

    #endregion
}
