// Stand-in for the Unity engine: Resources, which loads what Unity's Resources folder would hold from
// plain files under Resources.Root: TextAsset from <path>.txt or .json, GameObject (or a component of
// its root) from the layout <path>.layout (LayoutReader.cs), built once per path as an asset; any other
// asset type is a blank placeholder named after the path's last part (missing art).
using System;
using System.Collections.Generic;
using System.IO;

namespace UnityEngine
{
    public static class Resources
    {
        static readonly Dictionary<string, Object> s_Loaded = new Dictionary<string, Object>();

        // Stand-in only: the folder the files are read from (tests point it elsewhere).
        public static string Root { get; set; } = Path.Combine(AppContext.BaseDirectory, "Resources");

        public static T Load<T>(string path) where T : Object { return (T)Load(path, typeof(T)); }

        public static Object Load(string path) { return Load(path, typeof(Object)); }

        public static Object Load(string path, Type type)
        {
            string file = Path.Combine(Root, path);
            if (type == typeof(Object) || type == typeof(GameObject) || typeof(Component).IsAssignableFrom(type))
            {
                GameObject prefab = (GameObject)Cached(file + ".layout");
                if (prefab != null)
                    return type == typeof(Object) || type == typeof(GameObject) ? prefab : prefab.GetComponent(type);
            }
            if (type == typeof(Object) || type == typeof(TextAsset))
            {
                Object text = Cached(file + ".txt") ?? Cached(file + ".json");
                if (text != null) return text;
            }
            if (type == typeof(Object) || type == typeof(GameObject) || type == typeof(TextAsset) || typeof(Component).IsAssignableFrom(type))
            {
                Debug.LogError("Resources.Load: no " + type.Name + " at " + path);
                return null;
            }
            Object placeholder = (Object)Activator.CreateInstance(type, true);
            placeholder.name = Path.GetFileName(path);
            return placeholder;
        }

        // Done on the next frame.
        public static ResourceRequest LoadAsync<T>(string path) where T : Object
        {
            ResourceRequest request = new ResourceRequest();
            AsyncLoader.Add(() =>
            {
                request.asset = Load(path, typeof(T));
                request.Complete();
                return true;
            });
            return request;
        }

        // Forgets the asset, so the next Load reads its file again.
        public static void UnloadAsset(Object assetToUnload)
        {
            foreach (KeyValuePair<string, Object> loaded in new List<KeyValuePair<string, Object>>(s_Loaded))
                if (ReferenceEquals(loaded.Value, assetToUnload)) s_Loaded.Remove(loaded.Key);
        }

        // The asset read from this file, read once; null when there is no such file.
        static Object Cached(string file)
        {
            Object asset;
            if (s_Loaded.TryGetValue(file, out asset)) return asset;
            if (!File.Exists(file)) return null;
            if (file.EndsWith(".layout")) asset = LayoutReader.Read(file)[0];
            else asset = new TextAsset(File.ReadAllText(file), File.ReadAllBytes(file)) { name = Path.GetFileNameWithoutExtension(file) };
            s_Loaded[file] = asset;
            return asset;
        }
    }

    public class ResourceRequest : AsyncOperation
    {
        public Object asset { get; internal set; }
    }

    // Runs the steps of loads that finish on later frames (LoadAsync, LoadSceneAsync) from its Update:
    // a step returning true is done. Its object is kept across scene loads.
    internal class AsyncLoader : MonoBehaviour
    {
        static AsyncLoader s_Runner;
        static readonly List<Func<bool>> s_Steps = new List<Func<bool>>();

        internal static void Add(Func<bool> step)
        {
            if (s_Runner == null)
            {
                GameObject go = new GameObject("AsyncLoader");
                go.m_DontDestroy = true;
                s_Runner = go.AddComponent<AsyncLoader>();
            }
            s_Steps.Add(step);
        }

        void Update()
        {
            foreach (Func<bool> step in s_Steps.ToArray())
                if (step()) s_Steps.Remove(step);
        }
    }
}
