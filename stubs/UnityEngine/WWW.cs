// Stand-in for Unity's WWW, WWWForm, AssetBundle (a bundle is a folder of files), TextAsset and Resources (a folder beside the game).
using System;
using System.Collections.Generic;
using System.IO;
using System.Net.Http;
using System.Text;
using System.Threading.Tasks;

namespace UnityEngine
{
    public sealed class WWWForm
    {
        internal List<KeyValuePair<string, string>> fields = new List<KeyValuePair<string, string>>();
        public void AddField(string fieldName, string value) { fields.Add(new KeyValuePair<string, string>(fieldName, value)); }
        public void AddField(string fieldName, int i) { AddField(fieldName, i.ToString()); }
    }

    public sealed class WWW
    {
        static readonly HttpClient http = new HttpClient { Timeout = TimeSpan.FromSeconds(15) };
        internal Task task;
        internal bool done;
        byte[] _bytes;
        string _error, folder;
        AssetBundle _bundle;

        public WWW(string url) : this(url, null) { }
        public WWW(string url, WWWForm form)
        {
            this.url = url;
            task = Fetch(form);
            Host.pending.Add(this);
        }

        async Task Fetch(WWWForm form)
        {
            try
            {
                if (url.StartsWith("file://") || url.StartsWith("jar:file://"))
                {
                    var path = url.Substring(url.IndexOf("file://") + 7).Replace("!/", "/");
                    // A local folder stands for an asset bundle here, with empty bytes and its
                    // files read through assetBundle, whereas Unity loads a bundle from a single
                    // file.
                    if (Directory.Exists(path)) { folder = path; _bytes = new byte[0]; }
                    else if (File.Exists(path)) _bytes = await File.ReadAllBytesAsync(path);
                    else _error = "Couldn't open file " + path;
                    return;
                }
                var resp = form == null ? await http.GetAsync(url) : await http.PostAsync(url, new FormUrlEncodedContent(form.fields));
                _bytes = await resp.Content.ReadAsByteArrayAsync();
                if ((int)resp.StatusCode >= 400) _error = (int)resp.StatusCode + " " + resp.ReasonPhrase;
            }
            catch (Exception e) { _error = e.GetBaseException().Message; }
        }

        public string url { get; private set; }
        public bool isDone { get { return done; } }
        /// <summary>
        /// Progress jumps from 0 to 1 on completion in this stub; Unity reports fractional progress
        /// while downloading.
        /// </summary>
        public float progress { get { return done ? 1f : 0f; } }
        public string error { get { return done ? _error : null; } }
        public byte[] bytes { get { return done && _bytes != null ? _bytes : new byte[0]; } }
        public string text
        {
            get
            {
                var b = bytes;
                int skip = b.Length >= 3 && b[0] == 0xEF && b[1] == 0xBB && b[2] == 0xBF ? 3 : 0;
                return Encoding.UTF8.GetString(b, skip, b.Length - skip);
            }
        }
        /// <summary>
        /// Always a new blank texture: the downloaded bytes are not decoded, unlike Unity.
        /// </summary>
        public Texture2D texture { get { return new Texture2D(); } }
        public AssetBundle assetBundle { get { return done && folder != null ? _bundle ?? (_bundle = new AssetBundle(folder)) : null; } }
        // Frees the download's data; one that has not finished is dropped.
        public void Dispose() { Host.pending.Remove(this); _bytes = null; }
    }

    public sealed class AssetBundle : Object
    {
        readonly string folder;
        internal AssetBundle(string folder) { this.folder = folder; name = Path.GetFileName(folder.TrimEnd('/')); }

        public Object mainAsset { get { return new Texture2D { name = name }; } }

        public Object Load(string name)
        {
            foreach (var f in Directory.GetFiles(folder))
                if (Path.GetFileNameWithoutExtension(f) == name)
                    switch (Path.GetExtension(f))
                    {
                        case ".ogg": case ".wav": case ".mp3": return new AudioClip { name = name, length = 60 }; // a blank minute
                        case ".png": case ".jpg": return new Texture2D { name = name };
                        case ".prefab": return Prefab.Build(f);
                        default: return new TextAsset { name = name, text = File.ReadAllText(f) };
                    }
            return Prefab.Asset(new GameObject(name)); // art that the bundle lacks: a blank prefab
        }

        /// <summary>
        /// Only marks the bundle destroyed and ignores the argument, whereas Unity with true also
        /// destroys the objects loaded from it.
        /// </summary>
        public void Unload(bool unloadAllLoadedObjects) { destroyed = true; }
    }

    public class TextAsset : Object
    {
        public string text { get; internal set; }
        public override string ToString() { return text; }
    }

    // Reads the Resources folder that the game's build copies beside it. A prefab is loaded once and kept;
    // a missing prefab is null, other art with no file a blank texture.
    public static class Resources
    {
        static readonly Dictionary<string, GameObject> loaded = new Dictionary<string, GameObject>();

        public static Object Load(string path)
        {
            if (loaded.TryGetValue(path, out var kept) && kept != null) return kept;
            var file = Path.Combine(AppContext.BaseDirectory, "Resources", path + ".prefab");
            if (File.Exists(file)) return loaded[path] = Prefab.Build(file);
            return path.StartsWith("Prefab/") ? null : new Texture2D { name = Path.GetFileName(path) };
        }

        public static void UnloadUnusedAssets() { }
    }
}
