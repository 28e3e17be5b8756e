// Stand-in for the Unity engine: camera, input, time, sound, animation, 2D physics, saves and the leaderboard.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    [AttributeUsage(AttributeTargets.Field)]
    public class SerializeField : Attribute { }

    public class WaitForSeconds
    {
        internal readonly float seconds;

        public WaitForSeconds(float seconds) => this.seconds = seconds;
    }

    public static class Time
    {
        public static float deltaTime { get; internal set; }
        public static float timeScale = 1;
    }

    public static class Screen
    {
        /// <summary>
        /// Fixed at 1920 by 1080 in this stub, whereas Unity reports the real screen or window
        /// size; both camera conversions below rest on these values.
        /// </summary>
        public static int width => 1920;
        public static int height => 1080;
    }

    /// <summary>The pointer, as the host last set it; Down and Up compare it with the frame before.</summary>
    public static class Input
    {
        public static Vector3 mousePosition;
        public static bool mouseHeld;
        internal static bool wasHeld;
        public static bool multiTouchEnabled;

        /// <summary>
        /// The button argument is ignored here, so every button reads as the one held pointer;
        /// Unity tracks each mouse button on its own.
        /// </summary>
        public static bool GetMouseButton(int button) => mouseHeld;
        public static bool GetMouseButtonDown(int button) => mouseHeld && !wasHeld;
        public static bool GetMouseButtonUp(int button) => !mouseHeld && wasHeld;
    }

    public static class Random
    {
        static System.Random source = new System.Random();

        public static void InitState(int seed) => source = new System.Random(seed);
        public static int Range(int minInclusive, int maxExclusive) => source.Next(minInclusive, maxExclusive);
    }

    public static class Debug
    {
        public static void Log(object message) => Console.WriteLine(message);
        /// <summary>
        /// Draws nothing in this stub; Unity draws the ray in the editor's Scene view.
        /// </summary>
        public static void DrawRay(Vector3 start, Vector3 dir, Color color) { }
    }

    public static class Handheld
    {
        /// <summary>
        /// Only prints a line here, which tests look for as "device: vibrates", instead of
        /// vibrating a device.
        /// </summary>
        public static void Vibrate() => Engine.Print("device", "vibrates");
    }

    public class Camera : Behaviour
    {
        public float orthographicSize = 5;
        public float aspect => (float)Screen.width / Screen.height;

        public static Camera main => GameObject.FindGameObjectsWithTag("MainCamera").FirstOrDefault()?.GetComponent<Camera>();

        public Vector3 ScreenToWorldPoint(Vector3 position) => transform.position + new Vector3(
            (position.x / Screen.width - 0.5f) * 2 * orthographicSize * aspect, (position.y / Screen.height - 0.5f) * 2 * orthographicSize, position.z);

        public Vector3 WorldToScreenPoint(Vector3 position)
        {
            var offset = position - transform.position;
            return new Vector3((offset.x / (2 * orthographicSize * aspect) + 0.5f) * Screen.width, (offset.y / (2 * orthographicSize) + 0.5f) * Screen.height, offset.z);
        }
    }

    /// <summary>The speaker: a sound that does not loop ends after its length.</summary>
    public class AudioSource : Behaviour
    {
        public bool loop, playOnAwake;
        public float length = 1, pitch = 1;
        float left;
        bool playing, paused;

        public bool isPlaying => playing && !paused;

        public void Play()
        {
            left = length;
            playing = true;
            paused = false;
            Engine.Print(name, "plays");
        }

        public void Stop()
        {
            if (playing) Engine.Print(name, "stops");
            playing = paused = false;
        }

        public void Pause()
        {
            if (!isPlaying) return;
            paused = true;
            Engine.Print(name, "paused");
        }

        public void UnPause()
        {
            if (!playing || !paused) return;
            paused = false;
            Engine.Print(name, "plays");
        }

        void Awake()
        {
            if (playOnAwake) Play();
        }

        internal void Advance(float seconds)
        {
            if (!isPlaying || loop || (left -= seconds) > 0) return;
            playing = false;
            Engine.Print(name, "ends");
        }
    }

    public static class AudioListener
    {
        static float level = 1;

        public static float volume
        {
            get => level;
            set
            {
                if (level == value) return;
                level = value;
                Engine.Print("sound", "volume " + value);
            }
        }
    }

    /// <summary>Stands in for the missing animation clips: SetTrigger sends the events that the scene lists for that trigger.</summary>
    public class Animator : Behaviour
    {
        public readonly List<(string trigger, string method, float time)> events = new List<(string, string, float)>();

        public void SetTrigger(string trigger)
        {
            Engine.Print(name, "animation " + trigger);
            foreach (var e in events.Where(e => e.trigger == trigger))
                Engine.timers.Add(new Timer { owner = this, due = Engine.clock + e.time, call = () => gameObject.SendMessage(e.method) });
        }
    }

    public class SpriteRenderer : Component
    {
        public Vector2 size = new Vector2(1, 1);

        public Bounds bounds => new Bounds(transform.position, Vector3.Scale(transform.lossyScale, size));
    }

    public abstract class Collider2D : Behaviour
    {
        public bool isTrigger;

        internal abstract Bounds Box();
    }

    public class BoxCollider2D : Collider2D
    {
        public Vector2 size = new Vector2(1, 1);

        internal override Bounds Box() => new Bounds(transform.position, Vector3.Scale(transform.lossyScale, size));
    }

    public struct RaycastHit2D
    {
        public Collider2D collider;

        public static implicit operator bool(RaycastHit2D hit) => hit.collider != null;
    }

    public static class Physics2D
    {
        /// <summary>The nearest collider on the mask's layers within distance along the ray.</summary>
        public static RaycastHit2D Raycast(Vector2 origin, Vector2 direction, float distance, int layerMask)
        {
            // Only collider is filled in this stub; Unity's hit also carries point, normal,
            // distance and fraction.
            var hit = new RaycastHit2D();
            float length = (float)Math.Sqrt(direction.x * direction.x + direction.y * direction.y);
            if (length == 0) return hit;
            foreach (var c in Engine.Live<Collider2D>().Where(c => (layerMask & (1 << c.gameObject.layer)) != 0))
            {
                var box = c.Box();
                float near = 0, far = distance;
                if (Slab(origin.x, direction.x / length, box.center.x, box.size.x, ref near, ref far)
                    && Slab(origin.y, direction.y / length, box.center.y, box.size.y, ref near, ref far))
                {
                    hit.collider = c;
                    distance = near;
                }
            }
            return hit;
        }

        static bool Slab(float origin, float direction, float center, float size, ref float near, ref float far)
        {
            float low = center - size / 2, high = center + size / 2;
            if (Math.Abs(direction) < 1e-6f) return origin >= low && origin <= high;
            float a = (low - origin) / direction, b = (high - origin) / direction;
            near = Math.Max(near, Math.Min(a, b));
            far = Math.Min(far, Math.Max(a, b));
            return near <= far;
        }
    }

    /// <summary>Saves, kept in PlayerPrefs.txt in the working folder so that they outlive a run.</summary>
    public static class PlayerPrefs
    {
        /// <summary>
        /// Unity keeps these values in platform storage such as the registry or a preferences file,
        /// not in a text file of key=value lines.
        /// </summary>
        const string File = "PlayerPrefs.txt";

        static Dictionary<string, string> Read() => System.IO.File.Exists(File)
            ? System.IO.File.ReadAllLines(File).Select(line => line.Split('=')).ToDictionary(pair => pair[0], pair => pair[1])
            : new Dictionary<string, string>();

        public static int GetInt(string key, int defaultValue) => Read().TryGetValue(key, out var value) ? int.Parse(value) : defaultValue;

        public static void SetInt(string key, int value)
        {
            var all = Read();
            all[key] = value.ToString();
            System.IO.File.WriteAllLines(File, all.Select(pair => pair.Key + "=" + pair.Value));
        }
    }

    /// <summary>Stand-in for the store's leaderboard service: it keeps the best score a board and prints the boards when shown.</summary>
    public static class Social
    {
        static readonly Dictionary<string, long> boards = new Dictionary<string, long>();

        public static void ReportScore(long score, string board, Action<bool> callback)
        {
            boards[board] = Math.Max(score, boards.GetValueOrDefault(board));
            Engine.Print("leaderboard", board + " gets " + score);
            // The callback always gets true here, with no service contacted.
            callback(true);
        }

        public static void ShowLeaderboardUI()
        {
            Engine.Print("leaderboard", "shown");
            foreach (var board in boards) Engine.Print("leaderboard", board.Key + " best " + board.Value);
        }
    }
}
