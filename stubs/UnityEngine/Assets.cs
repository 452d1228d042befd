// Stand-in for UnityEngine's assets and Resources. Text assets are read from the Resources
// folder copied next to the program (src/Resources); the art and sound are missing, so every
// Sprite, Texture2D or AudioClip asked for is a blank placeholder named after its path.
using System;
using System.Collections.Generic;
using System.IO;
using System.Text;

namespace UnityEngine
{
    public class TextAsset : Object
    {
        public byte[] bytes { get; private set; }
        public string text { get { return Encoding.UTF8.GetString(bytes); } }

        internal TextAsset(string name, byte[] bytes)
        {
            this.name = name;
            this.bytes = bytes;
        }
    }

    public class Texture : Object
    {
        public virtual int width { get; set; }
        public virtual int height { get; set; }
    }

    public class Texture2D : Texture
    {
        Color[] pixels;

        public Texture2D(int width, int height) : this(width, height, TextureFormat.RGBA32, true) { }

        public Texture2D(int width, int height, TextureFormat textureFormat, bool mipChain)
        {
            this.width = width;
            this.height = height;
            pixels = new Color[width * height];
        }

        public Color[] GetPixels(int x, int y, int blockWidth, int blockHeight)
        {
            var block = new Color[blockWidth * blockHeight];
            for (int j = 0; j < blockHeight; j++)
                for (int i = 0; i < blockWidth; i++)
                    block[j * blockWidth + i] = pixels[(y + j) * width + x + i];
            return block;
        }

        public void SetPixels(Color[] colors)
        {
            Array.Copy(colors, pixels, Math.Min(colors.Length, pixels.Length));
        }

        /// <summary>There is no renderer: the screen reads back as blank pixels.</summary>
        public void ReadPixels(Rect source, int destX, int destY) { }

        /// <summary>
        /// Does nothing here; Unity's Apply uploads the changed pixels to the GPU.
        /// </summary>
        public void Apply() { }
    }

    public class Sprite : Object
    {
        public Texture2D texture { get; private set; }
        public Rect rect { get; private set; }
        public Rect textureRect { get { return rect; } }

        /// <summary>
        /// The pivot is ignored; Unity keeps it as the sprite's origin.
        /// </summary>
        public static Sprite Create(Texture2D texture, Rect rect, Vector2 pivot)
        {
            return new Sprite { texture = texture, rect = rect, name = texture.name };
        }
    }

    public class AudioClip : Object
    {
        public float length { get; private set; }

        public static AudioClip Create(string name, int lengthSamples, int channels, int frequency, bool stream)
        {
            return new AudioClip { name = name, length = (float)lengthSamples / frequency };
        }
    }

    public class AnimationClip : Object
    {
        public float length { get; set; }
    }

    public static class Resources
    {
        /// <summary>Seconds a placeholder sound lasts.</summary>
        public const int PlaceholderSoundSeconds = 5;
        static readonly Dictionary<string, Object> loaded = new Dictionary<string, Object>();

        /// <summary>The Resources folder: RESOURCES_DIR, else Resources beside the program.</summary>
        public static string Root
        {
            get { return Environment.GetEnvironmentVariable("RESOURCES_DIR") ?? Path.Combine(AppContext.BaseDirectory, "Resources"); }
        }

        public static T Load<T>(string path) where T : Object
        {
            string key = typeof(T).Name + ":" + path;
            if (loaded.TryGetValue(key, out Object cached)) return (T)cached;
            Object asset = null;
            string name = path.Substring(path.LastIndexOf('/') + 1);
            // Only text is read from disk; the Sprite, Texture2D and AudioClip branches always
            // give a placeholder, where Unity's Load returns null for a path with no asset.
            if (typeof(T) == typeof(TextAsset))
            {
                string dir = Path.Combine(Root, Path.GetDirectoryName(path) ?? string.Empty);
                if (Directory.Exists(dir))
                {
                    foreach (string file in Directory.GetFiles(dir, name + ".*"))
                    {
                        asset = new TextAsset(name, File.ReadAllBytes(file));
                        break;
                    }
                }
            }
            else if (typeof(T) == typeof(Sprite))
            {
                asset = Sprite.Create(new Texture2D(4, 4) { name = name }, new Rect(0, 0, 4, 4), Vector2.zero);
            }
            else if (typeof(T) == typeof(Texture2D))
            {
                asset = new Texture2D(4, 4) { name = name };
            }
            else if (typeof(T) == typeof(AudioClip))
            {
                asset = AudioClip.Create(name, PlaceholderSoundSeconds * 44100, 1, 44100, false);
            }
            if (asset != null) loaded[key] = asset;
            return (T)asset;
        }

        /// <summary>
        /// Forgets every cached asset, used or not, so the next Load builds new objects; Unity's
        /// version returns an AsyncOperation and frees only assets nothing references.
        /// </summary>
        public static void UnloadUnusedAssets()
        {
            loaded.Clear();
        }
    }
}
