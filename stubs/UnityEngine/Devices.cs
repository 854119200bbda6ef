// A stand-in for the engine's devices, renderer, sound and physics: plain components that hold
// what the scripts set, with one fixed monitor and a speaker that prints.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;

namespace UnityEngine
{
    public class Camera : Component
    {
        public float orthographicSize = 5f;

        /// The first active camera.
        public static Camera main => Object.FindObjectOfType<Camera>();

        /// Pixels of Screen.width x Screen.height, centred on the camera's position.
        public Vector3 ScreenToWorldPoint(Vector3 pixels)
        {
            float unitsPerPixel = 2f * orthographicSize / Screen.height;
            Vector3 centre = new Vector3(Screen.width / 2f, Screen.height / 2f);
            Vector3 world = transform.position + (pixels - centre) * unitsPerPixel;
            return new Vector3(world.x, world.y, pixels.z);
        }
    }

    public struct Resolution
    {
        public int width, height;
    }

    /// One fixed monitor.
    public static class Screen
    {
        public static readonly Resolution[] resolutions =
        {
            new Resolution { width = 1280, height = 720 },
            new Resolution { width = 1600, height = 900 },
            new Resolution { width = 1920, height = 1080 },
        };
        public static Resolution currentResolution => resolutions[2];
        public static int width = 1920, height = 1080;
        public static bool fullScreen;

        public static void SetResolution(int newWidth, int newHeight, bool full)
        {
            width = newWidth;
            height = newHeight;
            fullScreen = full;
        }
    }

    /// Kept in a small file beside the program, so saved values outlive a restart.
    public static class PlayerPrefs
    {
        static readonly string path = Path.Combine(AppContext.BaseDirectory, "playerprefs.txt");
        static readonly Dictionary<string, string> values = File.Exists(path)
            ? File.ReadAllLines(path).Select(l => l.Split('=', 2)).ToDictionary(p => p[0], p => p[1])
            : new Dictionary<string, string>();

        static string Get(string key, object defaultValue) => values.TryGetValue(key, out string v) ? v : Convert.ToString(defaultValue, System.Globalization.CultureInfo.InvariantCulture);

        static void Set(string key, object value)
        {
            values[key] = Convert.ToString(value, System.Globalization.CultureInfo.InvariantCulture);
            File.WriteAllLines(path, values.Select(p => p.Key + "=" + p.Value));
        }

        public static int GetInt(string key, int defaultValue) => int.Parse(Get(key, defaultValue));
        public static float GetFloat(string key, float defaultValue) => float.Parse(Get(key, defaultValue), System.Globalization.CultureInfo.InvariantCulture);
        public static string GetString(string key, string defaultValue) => Get(key, defaultValue);
        public static void SetInt(string key, int value) => Set(key, value);
        public static void SetFloat(string key, float value) => Set(key, value);
        public static void SetString(string key, string value) => Set(key, value);

        public static void DeleteAll()
        {
            values.Clear();
            File.Delete(path);
        }
    }

    /// A blank placeholder for a sound file.
    public class AudioClip : Object { }

    public class AudioSource : Component
    {
        public AudioClip clip;
        public float volume = 1f, pitch = 1f;
        public bool loop, isPlaying;

        public void Play() => isPlaying = true;
        public void Stop() => isPlaying = false;
        /// The stand-in's speaker.
        public void PlayOneShot(AudioClip sound) => Console.WriteLine("sound: " + sound.name);
    }

    public class Material
    {
        readonly Dictionary<string, float> floats = new Dictionary<string, float>();
        public void SetFloat(string property, float value) => floats[property] = value;
        public float GetFloat(string property) => floats.TryGetValue(property, out float v) ? v : 0f;
    }

    public class Animator : Component
    {
        public string state;
        public void Play(string stateName) => state = stateName;
    }

    /// A blank placeholder for a picture.
    public class Sprite : Object { }

    public class SpriteRenderer : Component
    {
        public Sprite sprite;
    }

    public class Rigidbody2D : Component
    {
        public Vector2 velocity;
    }

    /// No overlap tests: the host sends OnTriggerEnter2D and OnTriggerExit2D.
    public class Collider2D : Component { }

    public class SerializeField : Attribute { }
    public class HideInInspector : Attribute { }
    public class RangeAttribute : Attribute
    {
        public RangeAttribute(float min, float max) { }
    }
}
