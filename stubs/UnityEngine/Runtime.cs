// Stand-in for the Unity engine (not Unity itself): time, application, resources, input events, HTTP (WWW),
// audio, particles, sprites, the camera and the animator as the game's scripts call them.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net.Http;
using System.Threading.Tasks;

namespace UnityEngine
{
    public static class Debug
    {
        public static void Log(object message) => Console.WriteLine(message);
    }

    public static class Time
    {
        public static float time;
        public static float deltaTime = Engine.Step;
        public static float fixedDeltaTime = Engine.Step;
        public static float timeScale = 1;
    }

    public static class Application
    {
        public static void LoadLevel(string name) => Engine.RequestScene(name);
        public static void LoadLevel(int index) => Engine.RequestScene(index);
        public static void Quit() { Debug.Log("Application.Quit"); Engine.QuitRequested = true; }
    }

    public static class Screen
    {
        public static int sleepTimeout;
    }

    public static class SystemInfo
    {
        // Stable on one machine: taken from its machine id, or its name where there is none.
        public static string deviceUniqueIdentifier { get; } = MakeId();
        static string MakeId()
        {
            var seed = File.Exists("/etc/machine-id") ? File.ReadAllText("/etc/machine-id").Trim() : Environment.MachineName;
            var hash = System.Security.Cryptography.SHA1.HashData(System.Text.Encoding.UTF8.GetBytes(seed));
            return Convert.ToHexString(hash).ToLowerInvariant();
        }
    }

    public class TextAsset : Object { public string text; }
    public class AudioClip : Object { }
    public class Texture2D : Object
    {
        public int width = 1, height = 1;
    }
    public class Sprite : Object
    {
        public Texture2D texture;
        /// <summary>
        /// The rect and pivot are ignored and the sprite takes the texture's name, while Unity's
        /// sprite uses the given area and pivot.
        /// </summary>
        public static Sprite Create(Texture2D texture, Rect rect, Vector2 pivot) => new Sprite { texture = texture, name = texture.name };
    }

    public static class Resources
    {
        static readonly string[] sounds = { ".wav", ".ogg", ".mp3" }, pictures = { ".png", ".jpg" };

        public static Object Load(string path) => Load(path, typeof(Object));

        public static Object Load(string path, Type type)
        {
            Object found = Engine.LoadPrefab(path);
            if (found == null)
            {
                var file = FindFile(path);
                var ext = Path.GetExtension(file ?? "").ToLowerInvariant();
                var name = Path.GetFileNameWithoutExtension(file ?? "");
                // Only .json becomes a TextAsset, while Unity also loads .txt, .bytes, .xml and
                // .csv files as text assets, and those give null here.
                if (ext == ".json") found = new TextAsset { name = name, text = File.ReadAllText(file) };
                else if (sounds.Contains(ext)) found = new AudioClip { name = name };
                else if (pictures.Contains(ext)) found = ReadPicture(file, name);
            }
            return found != null && type.IsInstanceOfType(found) ? found : null;
        }

        // The path is matched without regard to case, as Unity does.
        static string FindFile(string path)
        {
            var dir = Engine.ResourcesRoot;
            var parts = path.Split('/');
            for (int i = 0; i < parts.Length - 1; i++)
            {
                dir = Directory.Exists(dir) ? Directory.GetDirectories(dir).FirstOrDefault(d => string.Equals(Path.GetFileName(d), parts[i], StringComparison.OrdinalIgnoreCase)) : null;
                if (dir == null) return null;
            }
            return Directory.Exists(dir) ? Directory.GetFiles(dir).FirstOrDefault(f => string.Equals(Path.GetFileNameWithoutExtension(f), parts[^1], StringComparison.OrdinalIgnoreCase)) : null;
        }

        static Texture2D ReadPicture(string file, string name)
        {
            var t = new Texture2D { name = name };
            var b = File.ReadAllBytes(file);
            // Only a PNG header sets the size, so a JPEG stays 1 by 1, while Unity reports the
            // image's real size.
            if (b.Length >= 24 && b[1] == 'P' && b[2] == 'N' && b[3] == 'G')
            {
                t.width = b[16] << 24 | b[17] << 16 | b[18] << 8 | b[19];
                t.height = b[20] << 24 | b[21] << 16 | b[22] << 8 | b[23];
            }
            return t;
        }
    }

    public enum EventType { KeyDown = 4, KeyUp = 5 }

    public enum KeyCode
    {
        None = 0, Backspace = 8, Return = 13, Escape = 27, UpArrow = 273, DownArrow = 274, RightArrow = 275, LeftArrow = 276,
        Menu = 319, JoystickButton0 = 330, JoystickButton1 = 331, Joystick1Button0 = 350, Joystick2Button0 = 370, Joystick3Button0 = 390,
    }

    public class Event
    {
        public static Event current;
        public EventType type;
        public KeyCode keyCode;
        public bool isKey => type == EventType.KeyDown || type == EventType.KeyUp;
    }

    public class YieldInstruction { }

    public class WaitForSeconds : YieldInstruction
    {
        internal readonly float seconds;
        public WaitForSeconds(float seconds) { this.seconds = seconds; }
    }

    public class WWWForm
    {
        internal readonly List<KeyValuePair<string, string>> fields = new List<KeyValuePair<string, string>>();
        public void AddField(string fieldName, string value) => fields.Add(new KeyValuePair<string, string>(fieldName, value));
        public void AddField(string fieldName, int i) => AddField(fieldName, i.ToString());
    }

    /// <summary>Posts the form as a real HTTP request in the background; the loop goes on meanwhile.</summary>
    public class WWW
    {
        static readonly HttpClient client = new HttpClient(new HttpClientHandler { UseProxy = false }) { Timeout = TimeSpan.FromSeconds(10) };
        volatile bool done;
        public bool isDone => done;
        public string error { get; private set; }
        public string text { get; private set; }

        public WWW(string url, WWWForm form)
        {
            var task = Task.Run(async () =>
            {
                try
                {
                    var reply = await client.PostAsync(url, new FormUrlEncodedContent(form.fields));
                    text = await reply.Content.ReadAsStringAsync();
                    if (!reply.IsSuccessStatusCode) error = (int)reply.StatusCode + " " + reply.ReasonPhrase;
                }
                catch (Exception e) { error = e.GetBaseException().Message; }
                finally { done = true; }
            });
            lock (Engine.requests) { Engine.requests.RemoveAll(t => t.IsCompleted); Engine.requests.Add(task); }
        }
    }

    public enum AudioRolloffMode { Logarithmic, Linear, Custom }

    public class AudioSource : Behaviour
    {
        public AudioClip clip;
        public float minDistance = 1, maxDistance = 500;
        public AudioRolloffMode rolloffMode;
        public bool isPlaying { get; private set; }
        /// <summary>
        /// This only sets a flag: nothing plays, and isPlaying stays true until Stop, while Unity
        /// clears it when the clip ends.
        /// </summary>
        public void Play() => isPlaying = true;
        public void Stop() { isPlaying = false; }
    }

    public class ParticleSystem : Component
    {
        public bool isPlaying { get; private set; }
        public void Play() => isPlaying = true;
        public void Stop() => isPlaying = false;
    }

    public class Camera : Behaviour
    {
        public static Camera main => GameObject.FindGameObjectWithTag("MainCamera")?.GetComponent<Camera>();

        // A 1280x720 screen that shows 40 by 22.5 world units around the camera.
        public Vector3 WorldToScreenPoint(Vector3 p)
        {
            var c = transform.position;
            return new Vector3(640 + (p.x - c.x) * 32, 360 + (p.y - c.y) * 32, p.z - c.z);
        }
    }

    /// <summary>
    /// Animator stand-in: the start sets, per trigger, the messages its clip sends and when; SetTrigger plays them,
    /// and nothing happens while that trigger's state is already the current one.
    /// </summary>
    public class Animator : Behaviour
    {
        readonly Dictionary<string, (float length, (float at, string message)[] events)> clips = new Dictionary<string, (float, (float, string)[])>();
        public string state { get; private set; } = "";
        int played;

        /// <summary>A clip of the given length (0: it stays in its state) and the events it sends.</summary>
        public void SetClip(string trigger, float length, params (float at, string message)[] events) => clips[trigger] = (length, events);

        public void SetTrigger(string name)
        {
            if (state == name) return;
            state = name;
            int run = ++played;
            if (!clips.TryGetValue(name, out var clip)) return;
            foreach (var (at, message) in clip.events)
                Engine.After(at, () => { if (gameObject) gameObject.SendMessage(message); });
            if (clip.length > 0) Engine.After(clip.length, () => { if (played == run) state = ""; });
        }
    }
}
