// Stand-in for Unity's WWW: the request is made for real with HttpClient in the background. The
// setting WWW_HOSTS (environment, "host=127.0.0.1:port,...") sends those hosts to http on loopback.
using System;
using System.Net.Http;
using System.Threading.Tasks;

namespace UnityEngine
{
    public sealed class WWW
    {
        static readonly HttpClient http = new HttpClient { Timeout = TimeSpan.FromSeconds(30) };

        volatile bool done;
        public string url { get; }
        public bool isDone => done;
        public string error { get; private set; }
        public string text { get; private set; } = "";
        public byte[] bytes { get; private set; } = new byte[0];
        /// <summary>
        /// Each read wraps the raw downloaded bytes in a new Texture2D without decoding them,
        /// whereas Unity decodes the image into pixel data.
        /// </summary>
        public Texture2D texture => new Texture2D { name = url, bytes = bytes };

        public WWW(string url)
        {
            this.url = url;
            Task.Run(Fetch);
        }

        async Task Fetch()
        {
            try
            {
                using (var response = await http.GetAsync(Route(url)))
                {
                    bytes = await response.Content.ReadAsByteArrayAsync();
                    text = System.Text.Encoding.UTF8.GetString(bytes);
                    if (!response.IsSuccessStatusCode)
                        error = (int)response.StatusCode + " " + response.ReasonPhrase;
                }
            }
            catch (Exception e)
            {
                error = e.Message;
            }
            done = true;
        }

        static string Route(string url)
        {
            var uri = new Uri(url);
            foreach (var entry in (Environment.GetEnvironmentVariable("WWW_HOSTS") ?? "").Split(',', StringSplitOptions.RemoveEmptyEntries))
            {
                var pair = entry.Split('=', 2);
                if (pair.Length == 2 && pair[0].Trim() == uri.Host)
                    return "http://" + pair[1].Trim() + uri.PathAndQuery;
            }
            return url;
        }
    }
}
