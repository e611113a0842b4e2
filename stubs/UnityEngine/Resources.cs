// Stand-in for the Unity engine: Resources.Load from the Resources folder beside the game
// assembly, text assets, and blank textures (no art ships, so missing art is a placeholder).
using System;
using System.IO;
using System.Linq;

namespace UnityEngine
{
    public static class Resources
    {
        public static Object Load(string path, Type type)
        {
            string file = FindFile(path);
            if (type == typeof(TextAsset))
                return file == null ? null : new TextAsset(File.ReadAllText(file)) { name = Path.GetFileNameWithoutExtension(file) };
            if (type == typeof(Texture2D) || type == typeof(Texture))
                return new Texture2D(0, 0) { name = path };
            if (type == typeof(AudioClip))
                return new AudioClip { name = path };
            return null;
        }

        public static T Load<T>(string path) where T : Object
        {
            return Load(path, typeof(T)) as T;
        }

        public static void UnloadAsset(Object assetToUnload)
        {
        }

        // The exact file if it exists, else the first file in its folder whose name without
        // extension matches the path's last part (itself with or without an extension).
        private static string FindFile(string path)
        {
            string full = Path.Combine(AppContext.BaseDirectory, "Resources", path);
            if (File.Exists(full)) return full;
            string folder = Path.GetDirectoryName(full);
            if (!Directory.Exists(folder)) return null;
            string wanted = Path.GetFileName(path);
            string wantedNoExt = Path.GetFileNameWithoutExtension(path);
            return Directory.GetFiles(folder)
                .OrderBy(f => f, StringComparer.Ordinal)
                .FirstOrDefault(f => Path.GetFileNameWithoutExtension(f) == wanted || Path.GetFileNameWithoutExtension(f) == wantedNoExt);
        }
    }

    public class TextAsset : Object
    {
        public TextAsset(string text)
        {
            this.text = text;
        }

        public string text { get; }

        public override string ToString()
        {
            return text;
        }
    }

    public class Texture : Object
    {
    }

    // Keeps no pixels: the stand-in renderer draws nothing.
    public class Texture2D : Texture
    {
        public Texture2D(int width, int height)
        {
        }

        public void SetPixel(int x, int y, Color color)
        {
        }

        public void Apply()
        {
        }
    }
}
