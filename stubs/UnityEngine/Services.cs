// Stand-in for Unity's services: scene loading, saved preferences, web requests, logging,
// rendering, text, audio, analytics and UI fields. Audio and analytics only write what they would do.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Http;
using System.Text.Json;
using System.Threading.Tasks;

namespace UnityEngine {

    /// <summary>
    /// Unlike Unity, which keeps preference changes in memory and writes them only on
    /// PlayerPrefs.Save or when the application quits, this stub rewrites the whole JSON file on
    /// every set.
    /// </summary>
    public static class Application {
        static string dataPath;

        public static string loadedLevelName { get; internal set; }

        /// <summary>A folder in the user's home unless pointed elsewhere; it is made when missing.</summary>
        public static string persistentDataPath {
            get => Directory.CreateDirectory(dataPath ?? Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.UserProfile), ".marbles")).FullName;
            set => dataPath = value;
        }

        /// <summary>At the end of the frame, the objects not kept go and the registered scene is built.</summary>
        public static void LoadLevel(string name) => Engine.levelToLoad = name;

        public static void Quit() => Engine.quit = true;
    }

    /// <summary>Kept in a file under persistentDataPath, so they survive a restart.</summary>
    public static class PlayerPrefs {
        static string file;
        static Dictionary<string, string> values;

        static Dictionary<string, string> Values() {
            string path = Path.Combine(Application.persistentDataPath, "PlayerPrefs.json");
            if (path != file) {
                file = path;
                values = File.Exists(path) ? JsonSerializer.Deserialize<Dictionary<string, string>>(File.ReadAllText(path)) : new Dictionary<string, string>();
            }
            return values;
        }

        static void Set(string key, string value) {
            Values()[key] = value;
            File.WriteAllText(file, JsonSerializer.Serialize(values));
        }

        public static bool HasKey(string key) => Values().ContainsKey(key);
        public static int GetInt(string key, int defaultValue = 0) => HasKey(key) ? int.Parse(values[key]) : defaultValue;
        public static string GetString(string key) => HasKey(key) ? values[key] : "";
        public static void SetInt(string key, int value) => Set(key, value.ToString());
        public static void SetString(string key, string value) => Set(key, value);
    }

    /// <summary>A real HTTP GET; a coroutine that yields it resumes once the request has ended.</summary>
    public class WWW {
        readonly Task request;

        public string text { get; private set; }
        public string error { get; private set; }

        public WWW(string url) {
            request = Task.Run(async () => {
                try {
                    using HttpClient client = new HttpClient { Timeout = TimeSpan.FromSeconds(10) };
                    using HttpResponseMessage response = await client.GetAsync(url);
                    string body = await response.Content.ReadAsStringAsync();
                    if (response.IsSuccessStatusCode) {
                        text = body;
                    } else {
                        error = (int)response.StatusCode + " " + response.ReasonPhrase;
                    }
                } catch (Exception e) {
                    error = e.Message;
                }
            });
        }

        internal void Wait() => request.Wait();

        public static string EscapeURL(string s) => WebUtility.UrlEncode(s);
    }

    public static class Debug {
        public static void Log(object message) => Console.WriteLine(message);
        public static void LogError(object message) => Console.WriteLine("Error: " + message);
    }

    public class Material : Object {
        public Material(string name) {
            this.name = name;
        }
    }

    public class Renderer : Component {
        public Material sharedMaterial;
    }

    public class TextMesh : Component {
        public string text = "";
    }

    public class AudioClip : Object {
        public AudioClip(string name) {
            this.name = name;
        }
    }

    public class AudioSource : Behaviour {
        public AudioClip clip;

        public void PlayDelayed(float delay) => Console.WriteLine("Audio: " + clip?.name + " plays in " + delay + " s" + AudioListener.Paused());

        public void PlayOneShot(AudioClip clip, float volumeScale) => Console.WriteLine("Audio: " + clip?.name + " plays at volume " + volumeScale.ToString("0.00") + AudioListener.Paused());
    }

    public static class AudioListener {
        static bool paused;

        /// <summary>Pauses all audio.</summary>
        public static bool pause {
            get => paused;
            set {
                paused = value;
                Console.WriteLine(value ? "Audio: all paused" : "Audio: all playing");
            }
        }

        internal static string Paused() => paused ? " (paused)" : "";
    }
}

namespace UnityEngine.Analytics {
    public static class Analytics {
        public static void CustomEvent(string customEventName, IDictionary<string, object> eventData) =>
            System.Console.WriteLine("Analytics: " + customEventName + " " + string.Join(", ", eventData.Select(p => p.Key + "=" + p.Value)));
    }
}

namespace UnityEngine.UI {
    public class InputField : Behaviour {
        public string text = "";
    }

    public class Text : Behaviour {
        public string text = "";
        public Color color;
    }
}
