// Stand-in for the Unity engine's assets: Resources serves what the host registered and the files the
// project ships in its Resources folder (pictures become blank textures of the file's size, text files
// TextAssets, .asset files the ScriptableObject their "$type" names, filled from the file's fields).
using System;
using System.Collections.Generic;
using System.IO;
using System.Text.Json;
using System.Text.Json.Serialization;

namespace UnityEngine
{
    public static class Resources
    {
        internal static readonly Dictionary<string, Object> registered = new Dictionary<string, Object>();
        static readonly Dictionary<string, Object> loaded = new Dictionary<string, Object>();

        /// <summary>The project's Resources folder, copied beside the program.</summary>
        public static string Folder { get { return Path.Combine(AppContext.BaseDirectory, "Resources"); } }

        internal static void Reset() { registered.Clear(); loaded.Clear(); }

        public static Object Load(string path) { return Load(path, typeof(Object)); }
        public static T Load<T>(string path) where T : Object { return Load(path, typeof(T)) as T; }

        public static Object Load(string path, Type type)
        {
            if (string.IsNullOrEmpty(path)) return null;
            if (registered.TryGetValue(path, out Object reg) && reg != null && type.IsInstanceOfType(reg)) return reg;
            if (loaded.TryGetValue(path, out Object done) && type.IsInstanceOfType(done)) return done;
            string dir = Path.Combine(Folder, Path.GetDirectoryName(path) ?? "");
            if (!Directory.Exists(dir)) return null;
            foreach (string file in Directory.GetFiles(dir, Path.GetFileName(path) + ".*"))
            {
                if (Path.GetFileNameWithoutExtension(file) != Path.GetFileName(path)) continue;
                Object asset = FromFile(file);
                if (asset == null || !type.IsInstanceOfType(asset)) continue;
                asset.name = Path.GetFileName(path);
                loaded[path] = asset;
                return asset;
            }
            return null;
        }

        /// <summary>Every asset in the folder and the folders below it.</summary>
        public static Object[] LoadAll(string path, Type type)
        {
            var list = new List<Object>();
            string dir = Path.Combine(Folder, path);
            if (!Directory.Exists(dir)) return list.ToArray();
            foreach (string file in Directory.GetFiles(dir, "*", SearchOption.AllDirectories))
            {
                string rel = Path.GetRelativePath(Folder, file).Replace('\\', '/');
                Object asset = Load(rel.Substring(0, rel.Length - Path.GetExtension(rel).Length), type);
                if (asset != null) list.Add(asset);
            }
            return list.ToArray();
        }

        internal static Object FromFile(string file)
        {
            switch (Path.GetExtension(file).ToLowerInvariant())
            {
                case ".png":
                case ".jpg":
                    return Texture2D.FromBytes(File.ReadAllBytes(file));
                case ".asset":
                    return ReadAsset(File.ReadAllText(file));
                default:
                    return new TextAsset(File.ReadAllBytes(file));
            }
        }

        static Object ReadAsset(string json)
        {
            using JsonDocument doc = JsonDocument.Parse(json);
            string typeName = doc.RootElement.GetProperty("$type").GetString();
            Type type = null;
            foreach (var asm in AppDomain.CurrentDomain.GetAssemblies())
                if ((type = asm.GetType(typeName)) != null) break;
            var options = new JsonSerializerOptions { IncludeFields = true };
            options.Converters.Add(new JsonStringEnumConverter());
            return (Object)JsonSerializer.Deserialize(json, type, options);
        }

    }

    public class TextAsset : Object
    {
        public readonly byte[] bytes;
        public TextAsset(byte[] bytes) { this.bytes = bytes; }
        public string text { get { return System.Text.Encoding.UTF8.GetString(bytes); } }
    }

    public class ScriptableObject : Object
    {
    }

    public class Texture : Object
    {
        public int width;
        public int height;
    }

    /// <summary>A blank picture: only its size is read from the file.</summary>
    public class Texture2D : Texture
    {
        public Texture2D(int width, int height) { this.width = width; this.height = height; }

        internal static Texture2D FromBytes(byte[] data)
        {
            var t = new Texture2D(0, 0);
            t.LoadImage(data);
            return t;
        }

        /// <summary>
        /// Unity's LoadImage decodes the pixels and replaces the texture's contents. Here only
        /// width and height change, taken from the PNG header or a JPEG frame marker.
        /// </summary>
        public bool LoadImage(byte[] data)
        {
            if (data.Length >= 24 && data[1] == 'P' && data[2] == 'N' && data[3] == 'G')
            {
                width = data[16] << 24 | data[17] << 16 | data[18] << 8 | data[19];
                height = data[20] << 24 | data[21] << 16 | data[22] << 8 | data[23];
                return true;
            }
            for (int i = 2; i + 9 < data.Length; i++)
                if (data[i] == 0xFF && (data[i + 1] == 0xC0 || data[i + 1] == 0xC2))
                {
                    height = data[i + 5] << 8 | data[i + 6];
                    width = data[i + 7] << 8 | data[i + 8];
                    return true;
                }
            return false;
        }
    }

    public class Shader : Object
    {
        /// <summary>
        /// Unity's Shader.Find gives null for a name no shader has. This always returns a new
        /// shader carrying the name.
        /// </summary>
        public static Shader Find(string name) { return new Shader { name = name }; }
    }

    public class Material : Object
    {
        public Shader shader;
        public Texture mainTexture;
        public Color color = Color.white;
        public Material(Shader shader) { this.shader = shader; }
    }

    public class Renderer : Component
    {
        public Material material;
        public bool enabled = true;
    }

    public class MeshRenderer : Renderer { }

    public class Collider : Component
    {
        public bool enabled = true;
    }

    public class BoxCollider : Collider
    {
        public Vector3 center;
        public Vector3 size;
    }

    public class Camera : Behaviour
    {

        /// <summary>The camera tagged MainCamera, else the first one in the scene.</summary>
        public static Camera main
        {
            get
            {
                // Unity's Camera.main is null when no enabled camera is tagged MainCamera. This
                // falls back to the first camera found and never checks whether a camera is
                // enabled.
                Camera first = null;
                foreach (GameObject root in Engine.Roots())
                    foreach (Camera c in root.GetComponentsInChildren<Camera>())
                    {
                        if (c.tag == "MainCamera") return c;
                        if (first == null) first = c;
                    }
                return first;
            }
        }

        public static Camera mainCamera { get { return main; } }
    }

    public struct LayerMask
    {
        static readonly List<string> names = new List<string> { "Default", "TransparentFX", "Ignore Raycast", "", "Water", "UI" };
        public static int NameToLayer(string name)
        {
            int i = names.IndexOf(name);
            // An unknown name is added here and given the next index; Unity returns -1 for a layer
            // name it doesn't define.
            if (i < 0) { names.Add(name); i = names.Count - 1; }
            return i;
        }
    }
}
