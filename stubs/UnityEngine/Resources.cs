// Stand-in for UnityEngine.Resources (Unity engine): text assets are read from the build output's Resources/
// folder; prefabs come from the builders that the program's start registered (EngineHost.RegisterResource);
// a sprite, clip, material or other plain asset that is missing is a blank placeholder.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;

namespace UnityEngine
{
    public static class Resources
    {
        static readonly Dictionary<string, Func<Object>> registered = new Dictionary<string, Func<Object>>();
        static readonly Dictionary<string, Object> loaded = new Dictionary<string, Object>();

        internal static void Register(string path, Func<Object> make) { registered[path] = make; loaded.Remove(path); }

        public static Object Load(string path) { return Load(path, typeof(Object)); }
        public static T Load<T>(string path) where T : Object { return Load(path, typeof(T)) as T; }

        public static Object Load(string path, Type type)
        {
            Object found;
            if (loaded.TryGetValue(path, out found) && found != null && type.IsInstanceOfType(found)) return found;
            found = Find(path, type);
            if (found != null) loaded[path] = found;
            return found;
        }

        static Object Find(string path, Type type)
        {
            Func<Object> make;
            if (registered.TryGetValue(path, out make))
            {
                Object made = make();
                if (made != null && !type.IsInstanceOfType(made) && made is GameObject go && typeof(Component).IsAssignableFrom(type))
                    return go.GetComponent(type);
                return made;
            }
            if (type == typeof(TextAsset) || type == typeof(Object))
            {
                string dir = Path.Combine(AppContext.BaseDirectory, "Resources", Path.GetDirectoryName(path) ?? "");
                string file = Directory.Exists(dir)
                    ? Directory.GetFiles(dir).FirstOrDefault(f => Path.GetFileNameWithoutExtension(f) == Path.GetFileName(path))
                    : null;
                if (file != null) return new TextAsset(File.ReadAllBytes(file)) { name = Path.GetFileName(path) };
                if (type == typeof(TextAsset)) return null;
            }
            if (type == typeof(Object) || typeof(Component).IsAssignableFrom(type) || type == typeof(GameObject) || type.IsAbstract
                || type.GetConstructor(Type.EmptyTypes) == null) return null;
            // A sprite, clip, material or other plain asset type that has no builder and no file
            // gives a new blank object named after the last part of the path, where Unity returns
            // null for an asset it cannot find.
            var blank = (Object)Activator.CreateInstance(type);
            blank.name = Path.GetFileName(path);
            return blank;
        }
    }

    public class TextAsset : Object
    {
        readonly byte[] data;
        public TextAsset() : this(new byte[0]) { }
        internal TextAsset(byte[] data) { this.data = data; }
        public string text { get { return System.Text.Encoding.UTF8.GetString(data); } }
    }
}
