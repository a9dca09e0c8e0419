// Plain stand-in for Unity's WWW and asset bundles (not Unity). A bundle is a folder: a text file
// gives a TextAsset, a .prefab file a GameObject tree, and an empty placeholder a blank asset.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net.Http;
using System.Text;

namespace UnityEngine
{
    public class WWWForm
    {
        private List<string> fields = new List<string>();

        public void AddField(string fieldName, string value)
        {
            fields.Add(Uri.EscapeDataString(fieldName) + "=" + Uri.EscapeDataString(value));
        }

        public byte[] data { get { return Encoding.UTF8.GetBytes(string.Join("&", fields)); } }
    }

    // file:// paths are read from disk, http:// requests really sent; both finish at once.
    public class WWW
    {
        private string url;
        public string error;
        public byte[] bytes = new byte[0];
        public string text { get { return Encoding.UTF8.GetString(bytes); } }

        public WWW(string url) : this(url, null) { }

        public WWW(string url, WWWForm form)
        {
            this.url = url;
            try
            {
                if (url.StartsWith("file://"))
                {
                    if (!Directory.Exists(url.Substring(7))) bytes = File.ReadAllBytes(url.Substring(7));
                    return;
                }
                using (var client = new HttpClient { Timeout = TimeSpan.FromSeconds(5) })
                {
                    var content = form == null ? null : new ByteArrayContent(form.data);
                    if (content != null) content.Headers.ContentType = new System.Net.Http.Headers.MediaTypeHeaderValue("application/x-www-form-urlencoded");
                    var response = form == null ? client.GetAsync(url).Result : client.PostAsync(url, content).Result;
                    bytes = response.Content.ReadAsByteArrayAsync().Result;
                    if (!response.IsSuccessStatusCode) error = (int)response.StatusCode + " " + response.ReasonPhrase;
                }
            }
            catch (Exception e)
            {
                error = (e.InnerException ?? e).Message;
            }
        }

        public AssetBundle assetBundle { get { return new AssetBundle { Folder = url.Substring(7) }; } }
    }

    public class AssetBundleRequest
    {
        public Object asset;
    }

    public class AssetBundle : Object
    {
        internal string Folder;

        public T LoadAsset<T>(string name) where T : Object { return (T)Load(name, typeof(T)); }

        /// <summary>
        /// The asset is loaded before this returns; in Unity the request completes over later
        /// frames and its asset is ready only once isDone.
        /// </summary>
        public AssetBundleRequest LoadAssetAsync<T>(string name) { return new AssetBundleRequest { asset = Load(name, typeof(T)) }; }

        Object Load(string name, Type type)
        {
            var file = Directory.GetFiles(Folder).FirstOrDefault(f => Path.GetFileNameWithoutExtension(f) == name);
            if (file == null) return null;
            Object asset;
            if (type == typeof(GameObject)) asset = ReadPrefab(File.ReadAllLines(file));
            else if (type == typeof(TextAsset)) asset = new TextAsset { text = File.ReadAllText(file) };
            else asset = (Object)Activator.CreateInstance(type);
            asset.name = name;
            return asset;
        }

        // One line an object, indented two spaces under its parent: [-]name Component... ('-' inactive).
        static GameObject ReadPrefab(string[] lines)
        {
            var path = new List<Transform>();
            foreach (var line in lines.Where(l => l.Trim() != ""))
            {
                int depth = (line.Length - line.TrimStart().Length) / 2;
                var words = line.Trim().Split(' ');
                var go = new GameObject(words[0].TrimStart('-'), false);
                go.SetActive(!words[0].StartsWith("-"));
                foreach (var word in words.Skip(1))
                {
                    go.AddComponent(AppDomain.CurrentDomain.GetAssemblies()
                        .Where(a => a == typeof(Component).Assembly || a.GetReferencedAssemblies().Any(r => r.Name == "UnityEngine"))
                        .SelectMany(a => a.GetTypes())
                        .First(t => t.Name == word && t.IsSubclassOf(typeof(Component))));
                }
                if (depth > 0) go.transform.SetParent(path[depth - 1]);
                path.RemoveRange(depth, path.Count - depth);
                path.Add(go.transform);
            }
            return path[0].gameObject;
        }
    }
}
