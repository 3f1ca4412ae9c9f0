// Stand-in for the game engine's runtime types (UnityEngine): time, logging, coroutine waits, the
// inspector attributes, assets, audio, curves and the camera. Plain stand-ins, not the engine.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;

namespace UnityEngine
{
    public static class Time
    {
        public static float timeScale = 1;
        public static float deltaTime { get; internal set; }
        public static float unscaledDeltaTime { get; internal set; }
        public static float time { get; internal set; }
    }

    public static class Debug
    {
        public static void Log(object message) => Console.Error.WriteLine(message);
        public static void LogException(Exception e) => Console.Error.WriteLine(e);
        public static void DrawLine(Vector3 start, Vector3 end, Color color) { }
        public static void DrawRay(Vector3 start, Vector3 dir, Color color) { }
    }

    public static class Gizmos
    {
        public static Color color { get; set; }
        public static void DrawSphere(Vector3 center, float radius) { }
    }

    public static class Application
    {
        /// <summary>The folder named by the WARSHIPS_DATA_PATH setting, else one under the user's local data.</summary>
        public static string persistentDataPath
        {
            get
            {
                string path = Environment.GetEnvironmentVariable("WARSHIPS_DATA_PATH");
                if (string.IsNullOrEmpty(path))
                    path = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData), "Warships");
                Directory.CreateDirectory(path);
                return path;
            }
        }
    }

    public class Coroutine { internal bool done; }
    public class YieldInstruction { }
    public class WaitForSeconds : YieldInstruction
    {
        internal readonly float seconds;
        public WaitForSeconds(float seconds) { this.seconds = seconds; }
    }
    public class WaitUntil : YieldInstruction
    {
        internal readonly Func<bool> predicate;
        public WaitUntil(Func<bool> predicate) { this.predicate = predicate; }
    }

    public class SerializeField : Attribute { }
    public class HeaderAttribute : Attribute { public HeaderAttribute(string header) { } }
    public class SpaceAttribute : Attribute { }
    public class ContextMenu : Attribute { public ContextMenu(string itemName) { } }
    public class AddComponentMenu : Attribute { public AddComponentMenu(string menuName) { } }
    public class CreateAssetMenuAttribute : Attribute { public string fileName, menuName; }

    public class ScriptableObject : Object
    {
        public static T CreateInstance<T>() where T : ScriptableObject => (T)Activator.CreateInstance(typeof(T), true);
    }

    /// <summary>Art is not part of this build: a sprite is a blank placeholder with a name.</summary>
    public class Sprite : Object { }
    public class AudioClip : Object { }

    /// <summary>Plays nothing; remembers whether it plays.</summary>
    public class AudioSource : Behaviour
    {
        public bool loop;
        public float pitch = 1;
        public bool isPlaying { get; private set; }
        public void Play() => isPlaying = true;
        public void Stop() => isPlaying = false;
    }

    public struct Keyframe
    {
        public float time, value;
        public Keyframe(float time, float value) { this.time = time; this.value = value; }
    }

    /// <summary>Interpolates its keys linearly; before the first and after the last key it holds their value.</summary>
    public class AnimationCurve
    {
        public Keyframe[] keys;
        public AnimationCurve(params Keyframe[] keys) { this.keys = keys.OrderBy(k => k.time).ToArray(); }
        public float Evaluate(float t)
        {
            if (keys.Length == 0) return 0;
            if (t <= keys[0].time) return keys[0].value;
            for (int i = 1; i < keys.Length; i++)
                if (t <= keys[i].time)
                    return keys[i - 1].value + (keys[i].value - keys[i - 1].value) * (t - keys[i - 1].time) / (keys[i].time - keys[i - 1].time);
            return keys[keys.Length - 1].value;
        }
    }

    public class CanvasGroup : Behaviour
    {
        public float alpha = 1;
    }

    public class Camera : Behaviour
    {
        public float width = 1280, height = 720, focal = 640;

        /// <summary>A plain pinhole projection; z is the depth in front of the camera.</summary>
        public Vector3 WorldToScreenPoint(Vector3 p)
        {
            Vector3 l = transform.InverseTransformPoint(p);
            float z = Math.Abs(l.z) < 1e-3f ? 1e-3f : l.z;
            return new Vector3(width / 2 + l.x / z * focal, height / 2 + l.y / z * focal, l.z);
        }
    }
}
