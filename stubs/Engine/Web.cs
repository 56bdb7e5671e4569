// Stands in for UnityEngine's WWW/WWWForm (real HTTP through HttpClient), AsyncOperation and UnityEngine.SceneManagement.
using System;
using System.Collections.Generic;
using System.Net.Http;
using System.Text;
using System.Threading.Tasks;

namespace UnityEngine
{
    public class WWWForm
    {
        internal readonly List<KeyValuePair<string, string>> fields = new List<KeyValuePair<string, string>>();
        public void AddField(string fieldName, string value) => fields.Add(new KeyValuePair<string, string>(fieldName, value));
        public void AddField(string fieldName, int value) => AddField(fieldName, value.ToString());
    }

    public class WWW
    {
        static readonly HttpClient client = new HttpClient { Timeout = TimeSpan.FromSeconds(30) };
        volatile bool done;
        string err;
        byte[] data = new byte[0];
        public readonly string url;

        public WWW(string url) : this(url, null) { }
        /// <summary>The addresses of the requests under way.</summary>
        public static string[] Pending { get { lock (pending) return pending.ToArray(); } }
        /// <summary>
        /// Unity's WWW has no such list or Pending property. Here a URL is added when its request
        /// starts and removed after done is set. List.Remove takes out one entry per finished
        /// request, so a URL requested twice stays listed until both requests end.
        /// </summary>
        static readonly List<string> pending = new List<string>();

        public WWW(string url, WWWForm form)
        {
            this.url = url;
            lock (pending) pending.Add(url);
            Task.Run(async () =>
            {
                try
                {
                    using HttpResponseMessage r = form == null ? await client.GetAsync(url) : await client.PostAsync(url, new FormUrlEncodedContent(form.fields));
                    data = await r.Content.ReadAsByteArrayAsync();
                    if (!r.IsSuccessStatusCode) err = (int)r.StatusCode + " " + r.ReasonPhrase;
                }
                catch (Exception e) { err = e.GetBaseException().Message; }
                done = true;
                lock (pending) pending.Remove(url);
            });
        }

        public bool isDone => done;
        public string error => done ? err : null;
        public byte[] bytes => done ? data : new byte[0];
        public string text
        {
            get
            {
                byte[] b = bytes;
                int skip = b.Length >= 3 && b[0] == 0xEF && b[1] == 0xBB && b[2] == 0xBF ? 3 : 0;
                return Encoding.UTF8.GetString(b, skip, b.Length - skip);
            }
        }
    }

    public class AsyncOperation : YieldInstruction
    {
        internal readonly string scene;
        internal AsyncOperation(string scene) { this.scene = scene; }
        public float progress { get; internal set; }
        public bool isDone { get; internal set; }
        public bool allowSceneActivation = true;
    }
}

namespace UnityEngine.SceneManagement
{
    public struct Scene
    {
        public string name { get; internal set; }
    }

    public static class SceneManager
    {
        public static void LoadScene(string sceneName) => EngineHost.RequestScene(sceneName);
        public static AsyncOperation LoadSceneAsync(string sceneName)
        {
            var op = new AsyncOperation(sceneName);
            EngineHost.loads.Add(op);
            return op;
        }
        public static Scene GetActiveScene() => new Scene { name = EngineHost.activeScene };
    }
}
