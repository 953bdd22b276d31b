// Stand-in for the Unity engine's assets and media: sprites, textures, materials, gradients,
// audio (a "sound:" line on standard output), the animator with its clip events, Resources and
// PlayerPrefs (saved to a file in the save folder at once).
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using LitJson;

namespace UnityEngine
{
    public class Texture2D : Object
    {
        public int width;
        public int height;

        public Texture2D(int width, int height)
        {
            this.width = width;
            this.height = height;
        }
    }

    public class Sprite : Object
    {
        public Texture2D texture;

        /// <summary>
        /// Rect and pivot are ignored here; Unity cuts the sprite from that area of the texture and
        /// places it by the pivot.
        /// </summary>
        public static Sprite Create(Texture2D texture, Rect rect, Vector2 pivot)
        {
            return new Sprite { texture = texture, name = texture.name };
        }
    }

    public class Material : Object
    {
        private Dictionary<string, Color> _colors = new Dictionary<string, Color>();

        public void SetColor(string name, Color color)
        {
            _colors[name] = color;
        }

        public Color GetColor(string name)
        {
            return _colors.TryGetValue(name, out Color color) ? color : new Color(0, 0, 0, 0);
        }
    }

    public struct GradientColorKey
    {
        public Color color;
        public float time;

        public GradientColorKey(Color color, float time)
        {
            this.color = color;
            this.time = time;
        }
    }

    public class Gradient
    {
        public GradientColorKey[] colorKeys;
    }

    public class AudioClip : Object
    {
    }

    public class AudioSource : Behaviour
    {
        public AudioClip clip;
        public bool loop;

        public void Play()
        {
            Console.WriteLine("sound: play " + clip);
        }

        public void Pause()
        {
            Console.WriteLine("sound: pause " + clip);
        }
    }

    /// <summary>
    /// A clip as the scene holds it: its length and the one animation event it sends at its end.
    /// </summary>
    public class AnimationClip : Object
    {
        public float length;
        public string eventFunction;
    }

    public class Animator : Behaviour
    {
        public AnimationClip[] clips = new AnimationClip[0];

        /// <summary>
        /// Plays the state from the start; its clip's event reaches the object's components after
        /// the clip's length.
        /// </summary>
        public void Play(string stateName, int layer, float normalizedTime)
        {
            // Layer and normalizedTime are ignored, so the state always restarts from its
            // beginning, unlike Unity. A state with no clip still replaces this animator's pending
            // event with an empty one, due on the next step.
            AnimationClip clip = clips.FirstOrDefault(c => c.name == stateName);
            Engine.schedule(this, clip == null ? 0 : clip.length, () =>
            {
                if (clip != null && clip.eventFunction != null && !_destroyed && gameObject.activeInHierarchy)
                {
                    foreach (Component component in gameObject._components.ToList())
                    {
                        Messages.send(component, clip.eventFunction);
                    }
                }
            });
        }
    }

    public static class Resources
    {
        /// <summary>
        /// Loads an image shipped in Resources beside the program; the sprite keeps the file's name.
        /// </summary>
        public static T Load<T>(string path) where T : Object
        {
            string file = Path.Combine(AppContext.BaseDirectory, "Resources", path + ".png");
            // Only sprites from PNG files load here; any other type gives null, though Unity loads
            // any asset type.
            if (typeof(T) != typeof(Sprite) || !File.Exists(file))
            {
                return null;
            }
            byte[] png = File.ReadAllBytes(file);
            Texture2D texture = new Texture2D(PngSize.width(png), PngSize.height(png)) { name = Path.GetFileName(path) };
            return (T)(Object)new Sprite { texture = texture, name = texture.name };
        }
    }

    internal static class PngSize
    {
        public static int width(byte[] png) => png.Length < 24 ? 0 : (png[16] << 24) | (png[17] << 16) | (png[18] << 8) | png[19];

        public static int height(byte[] png) => png.Length < 24 ? 0 : (png[20] << 24) | (png[21] << 16) | (png[22] << 8) | png[23];
    }

    public static class PlayerPrefs
    {
        private class Store
        {
            public Dictionary<string, string> strings = new Dictionary<string, string>();
            public Dictionary<string, int> ints = new Dictionary<string, int>();
            public Dictionary<string, double> floats = new Dictionary<string, double>();
        }

        private static Store _store = new Store();

        private static string file
        {
            get { return Path.Combine(Engine.saveDir, "prefs.json"); }
        }

        internal static void load()
        {
            _store = File.Exists(file) ? JsonMapper.ToObject<Store>(File.ReadAllText(file)) : new Store();
        }

        /// <summary>
        /// Runs on every Set here and writes the whole file, whereas Unity writes prefs only on
        /// Save or on quit.
        /// </summary>
        private static void save()
        {
            File.WriteAllText(file, JsonMapper.ToJson(_store));
        }

        public static string GetString(string key, string defaultValue = "")
        {
            return _store.strings.TryGetValue(key, out string value) ? value : defaultValue;
        }

        /// <summary>
        /// A null value counts as absent.
        /// </summary>
        public static void SetString(string key, string value)
        {
            if (value == null)
            {
                _store.strings.Remove(key);
            }
            else
            {
                _store.strings[key] = value;
            }
            save();
        }

        public static int GetInt(string key, int defaultValue = 0)
        {
            return _store.ints.TryGetValue(key, out int value) ? value : defaultValue;
        }

        public static void SetInt(string key, int value)
        {
            _store.ints[key] = value;
            save();
        }

        public static float GetFloat(string key, float defaultValue = 0f)
        {
            return _store.floats.TryGetValue(key, out double value) ? (float)value : defaultValue;
        }

        public static void SetFloat(string key, float value)
        {
            _store.floats[key] = value;
            save();
        }
    }
}
