// Stand-in for Unity's assets: Resources (prefabs the host registers, text assets from the Resources
// folder beside the program), TextAsset, Texture2D (PNG decoding through StbImageSharp), Sprite,
// Material and AudioClip.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using StbImageSharp;

namespace UnityEngine
{
    public static class Resources
    {
        private static readonly Dictionary<string, Object> assets = new Dictionary<string, Object>();

        /// <summary>The folder that holds the Resources text assets (Resources/ beside the program).</summary>
        public static string Folder { get; set; } = Path.Combine(AppContext.BaseDirectory, "Resources");

        /// <summary>Host: registers an asset (a prefab made with Engine.Prefab) under its Resources path.</summary>
        public static void Add(string path, Object asset)
        {
            assets[path] = asset;
        }

        internal static void Reset()
        {
            assets.Clear();
        }

        public static T Load<T>(string path) where T : Object
        {
            return Load(path) as T;
        }

        public static Object Load(string path)
        {
            if (assets.TryGetValue(path, out Object asset)) return asset;
            string file = Directory.Exists(Folder) ? Directory.GetFiles(Folder, path + ".*").FirstOrDefault() : null;
            if (file == null) return null;
            // Any file named path.anything is read as a TextAsset whatever its type, so Load<T> of
            // a texture, for example, gives null here, unlike Unity, which loads the asset as its
            // real type.
            return assets[path] = new TextAsset(File.ReadAllBytes(file)) { name = Path.GetFileName(path) };
        }

        public static T[] FindObjectsOfTypeAll<T>() where T : Object
        {
            return assets.Values.OfType<T>().Concat(Object.FindObjectsOfType<T>()).Concat(
                Engine.SceneObjects().Where(g => !g.activeInHierarchy).SelectMany(g => g.components).OfType<T>()).ToArray();
        }
    }

    public class TextAsset : Object
    {
        public byte[] bytes { get; }

        public TextAsset(byte[] bytes)
        {
            this.bytes = bytes;
        }

        public string text => System.Text.Encoding.UTF8.GetString(bytes);
    }

    public class Texture : Object
    {
        public virtual int width { get; protected set; }

        public virtual int height { get; protected set; }
    }

    public class Texture2D : Texture
    {
        private Color[] pixels;

        public Texture2D(int width, int height)
        {
            this.width = width;
            this.height = height;
            pixels = new Color[width * height];
        }

        /// <summary>Decodes PNG (or JPG) bytes; rows run bottom to top as in Unity.</summary>
        public bool LoadImage(byte[] data)
        {
            ImageResult img;
            try
            {
                img = ImageResult.FromMemory(data, ColorComponents.RedGreenBlueAlpha);
            }
            catch (Exception)
            {
                return false;
            }
            width = img.Width;
            height = img.Height;
            pixels = new Color[width * height];
            for (int y = 0; y < height; y++)
                for (int x = 0; x < width; x++)
                {
                    int i = ((height - 1 - y) * width + x) * 4;
                    byte[] d = img.Data;
                    pixels[y * width + x] = new Color(d[i] / 255f, d[i + 1] / 255f, d[i + 2] / 255f, d[i + 3] / 255f);
                }
            return true;
        }

        public static Texture2D FromFile(string path)
        {
            Texture2D t = new Texture2D(2, 2) { name = Path.GetFileNameWithoutExtension(path) };
            t.LoadImage(File.ReadAllBytes(path));
            return t;
        }

        public Color GetPixel(int x, int y)
        {
            if (x < 0 || y < 0 || x >= width || y >= height) return Color.clear;
            return pixels[y * width + x];
        }
    }

    public class Sprite : Object
    {
        public static Sprite Create(Texture2D texture, Rect rect, Vector2 pivot)
        {
            // The sprite keeps only the texture's name, and the rect and pivot are dropped, unlike
            // Unity's Sprite, which holds all three.
            return new Sprite { name = texture?.name };
        }
    }

    public class Material : Object
    {
        public Color color { get; set; } = Color.white;

        public Material(Material source)
        {
            name = source.name;
            color = source.color;
        }

        public Material(string name)
        {
            this.name = name;
        }
    }

    public class AudioClip : Object
    {
    }
}
