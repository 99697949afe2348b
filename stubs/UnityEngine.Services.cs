// Stand-in for the Unity engine's (UnityEngine) services, which these machines lack: time, saved
// preferences, levels, screen, input, camera, rendering, sound and the web request, with only the
// members the game's scripts call. Nothing is drawn or heard: what would be is recorded.
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net.Http;

namespace UnityEngine
{
    public static class Time
    {
        public static float time;
        public static float deltaTime;
        public static float timeScale = 1;
    }

    // Kept in memory; a missing key reads 0 or "".
    public static class PlayerPrefs
    {
        static readonly Dictionary<string, object> prefs = new Dictionary<string, object>();

        public static int GetInt(string key)
        {
            return prefs.TryGetValue(key, out object value) && value is int i ? i : 0;
        }

        public static void SetInt(string key, int value)
        {
            prefs[key] = value;
        }

        public static string GetString(string key)
        {
            return prefs.TryGetValue(key, out object value) && value is string s ? s : "";
        }

        public static void SetString(string key, string value)
        {
            prefs[key] = value;
        }

        public static bool HasKey(string key)
        {
            return prefs.ContainsKey(key);
        }

        public static void DeleteAll()
        {
            prefs.Clear();
        }
    }

    public static class Application
    {
        public static int targetFrameRate;
        // What the game asked for last; the host loads the level.
        public static string requestedLevel;
        public static string openedURL;

        public static void LoadLevel(string name)
        {
            requestedLevel = name;
            Console.WriteLine("LoadLevel: " + name);
        }

        // Opens nothing.
        public static void OpenURL(string url)
        {
            openedURL = url;
            Console.WriteLine("OpenURL: " + url);
        }
    }

    public static class Screen
    {
        public static bool lockCursor;
        public static int width = 800;
        public static int height = 600;
    }

    public struct Touch
    {
        public Vector2 position;
        public Vector2 deltaPosition;
    }

    // The host sets the input for the next frame; buttons pressed and touches last that frame.
    public static class Input
    {
        public static readonly HashSet<string> buttonsDown = new HashSet<string>();
        public static readonly bool[] mouseButtons = new bool[3];
        public static Vector3 mousePosition;
        public static Touch[] touches = new Touch[0];

        public static bool GetButtonDown(string buttonName)
        {
            return buttonsDown.Contains(buttonName);
        }

        public static bool GetMouseButton(int button)
        {
            return mouseButtons[button];
        }
    }

    public class Camera : Behaviour
    {
        public static Camera main
        {
            get { return GameObject.FindGameObjectsWithTag("MainCamera").Select(go => go.GetComponent<Camera>()).FirstOrDefault(); }
        }

        // A plain mapping: a hundred pixels a unit, the screen's centre on the camera.
        public Vector3 ScreenToWorldPoint(Vector3 position)
        {
            return transform.position + new Vector3((position.x - Screen.width / 2f) / 100, (position.y - Screen.height / 2f) / 100, position.z);
        }
    }

    public class Renderer : Component
    {
        public bool enabled = true;
        public Material[] materials = { new Material() };
    }

    public class Material : Object
    {
        readonly Dictionary<string, Vector2> offsets = new Dictionary<string, Vector2>();

        public void SetTextureOffset(string propertyName, Vector2 offset)
        {
            offsets[propertyName] = offset;
        }

        public Vector2 GetTextureOffset(string propertyName)
        {
            return offsets.TryGetValue(propertyName, out Vector2 offset) ? offset : Vector2.zero;
        }

        public override string ToString()
        {
            return string.Join(" ", offsets.Select(pair => pair.Key + " offset " + pair.Value));
        }
    }

    public class AudioClip : Object
    {
    }

    public class Sprite : Object
    {
    }

    public class Texture2D : Object
    {
    }

    public class Collider : Component
    {
    }

    public class AudioSource : Behaviour
    {
        public AudioClip clip;
        public float pitch = 1;
        public readonly List<AudioClip> played = new List<AudioClip>();

        public void Play()
        {
            played.Add(clip);
        }
    }

    public static class GUI
    {
        // What was drawn this frame.
        public static readonly List<Texture2D> drawn = new List<Texture2D>();

        public static void DrawTexture(Rect position, Texture2D image)
        {
            drawn.Add(image);
        }
    }

    /// <summary>
    /// A real HTTP request, made when the object is made; text is the answer's body.
    /// </summary>
    public class WWW
    {
        static readonly HttpClient client = new HttpClient();
        public string text = "";
        public string error;

        public WWW(string url, byte[] postData, Hashtable headers)
        {
            try
            {
                var request = new HttpRequestMessage(HttpMethod.Post, url) { Content = new ByteArrayContent(postData) };
                foreach (DictionaryEntry header in headers)
                {
                    if (!request.Headers.TryAddWithoutValidation((string)header.Key, (string)header.Value))
                        request.Content.Headers.TryAddWithoutValidation((string)header.Key, (string)header.Value);
                }
                using (HttpResponseMessage response = client.Send(request))
                    text = new StreamReader(response.Content.ReadAsStream()).ReadToEnd();
            }
            catch (Exception e)
            {
                error = e.Message;
                Console.WriteLine("WWW error: " + error);
            }
        }
    }
}
