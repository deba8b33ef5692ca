// Stand-in for the Unity engine, written for this game from what its scripts call; not Unity's code.
// Textures, sprites, camera, animator, particles, audio and saved preferences.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;

namespace UnityEngine
{
    public enum FilterMode
    {
        Point
    }

    public class Texture2D : Object
    {
        public readonly int width, height;
        public FilterMode filterMode;
        private readonly Color[] _pixels;

        public Texture2D(int width, int height)
        {
            this.width = width;
            this.height = height;
            _pixels = new Color[width * height];
        }

        public Color[] GetPixels() => (Color[])_pixels.Clone();

        // A block of pixels, row by row from the bottom
        public Color[] GetPixels(int x, int y, int blockWidth, int blockHeight) =>
            Enumerable.Range(0, blockWidth * blockHeight).Select(i => _pixels[(y + i / blockWidth) * width + x + i % blockWidth]).ToArray();

        public void SetPixels(Color[] colors) => colors.CopyTo(_pixels, 0);

        /// <summary>
        /// Pixels live in the array here, so Apply does nothing; in Unity it uploads the changes to
        /// the GPU copy of the texture.
        /// </summary>
        public void Apply()
        {
        }
    }

    public class Sprite : Object
    {
        public Texture2D texture;
        public Rect textureRect;
        public float pixelsPerUnit;

        /// <summary>
        /// This stub drops the pivot, unlike Unity, which keeps it on the sprite.
        /// </summary>
        public static Sprite Create(Texture2D texture, Rect rect, Vector2 pivot, float pixelsPerUnit) =>
            new Sprite { texture = texture, textureRect = rect, pixelsPerUnit = pixelsPerUnit };
    }

    public class SpriteRenderer : Component
    {
        public Sprite sprite;
    }

    public class Camera : Behaviour
    {
        public static Camera main => FindObjectOfType<Camera>();
    }

    public class Animator : Behaviour
    {
        private static readonly List<string> Names = new List<string>();
        private readonly HashSet<int> _trueBools = new HashSet<int>();

        public static int StringToHash(string name)
        {
            // Ids here are positions in a name list, 0, 1, 2 in order of first use, unlike Unity's
            // ids, which are hashes of the name.
            if (!Names.Contains(name)) Names.Add(name);
            return Names.IndexOf(name);
        }

        public bool GetBool(int id) => _trueBools.Contains(id);

        public void SetBool(int id, bool value)
        {
            if (value) _trueBools.Add(id);
            else _trueBools.Remove(id);
        }

        /// The names of the bools that are true, as the screen shows them
        public IEnumerable<string> trueBools => _trueBools.Select(id => Names[id]);
    }

    public class ParticleSystem : Component
    {
        public Color startColor = Color.white;

        /// All particles emitted so far
        public int particleCount;

        public void Emit(int count) => particleCount += count;
    }

    public class AudioClip : Object
    {
        public AudioClip(string name) => this.name = name;
    }

    // The speaker's stand-in: each sound started prints one line
    public class AudioSource : Behaviour
    {
        public AudioClip clip;
        public bool loop;
        public float pitch = 1;
        public bool isPlaying { get; private set; }

        public void PlayOneShot(AudioClip oneShot, float volumeScale = 1) => Console.WriteLine("sound: " + oneShot.name);

        public void Play()
        {
            isPlaying = true;
            Console.WriteLine("sound: " + clip.name);
        }

        public void Stop() => isPlaying = false;
    }

    // Saved as key=value lines in PLAYERPREFS_FILE, else PlayerPrefs.txt in the working folder
    public static class PlayerPrefs
    {
        private static Dictionary<string, int> _values;

        private static string FilePath =>
            string.IsNullOrEmpty(Environment.GetEnvironmentVariable("PLAYERPREFS_FILE")) ? "PlayerPrefs.txt" : Environment.GetEnvironmentVariable("PLAYERPREFS_FILE");

        private static Dictionary<string, int> Values => _values ??= File.Exists(FilePath)
            ? File.ReadAllLines(FilePath).Select(line => line.Split('=')).Where(p => p.Length == 2).ToDictionary(p => p[0].Trim(), p => int.Parse(p[1]))
            : new Dictionary<string, int>();

        public static int GetInt(string key, int defaultValue = 0) => Values.TryGetValue(key, out var value) ? value : defaultValue;

        public static void SetInt(string key, int value) => Values[key] = value;

        public static void Save() => File.WriteAllLines(FilePath, Values.Select(p => $"{p.Key}={p.Value}"));
    }
}
