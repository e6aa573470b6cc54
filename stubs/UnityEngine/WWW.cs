// Stand-in for UnityEngine.WWW (Unity engine): a file path (or file:// URL) is read at once; an http(s) URL goes
// through System.Net.Http.HttpClient, whose default proxy the stand-in points at this machine (see Application).
// A coroutine can yield it; isDone also turns true on its own, so busy-wait loops end.
using System;
using System.IO;
using System.Net.Http;
using System.Threading.Tasks;

namespace UnityEngine
{
    public class WWW : CustomYieldInstruction
    {
        byte[] data = new byte[0];
        string errorText;
        readonly Task request;

        public WWW(string url)
        {
            Uri uri;
            if (Uri.TryCreate(url, UriKind.Absolute, out uri) && (uri.Scheme == Uri.UriSchemeHttp || uri.Scheme == Uri.UriSchemeHttps))
            {
                request = Fetch(url);
                return;
            }
            string path = uri != null && uri.IsFile ? uri.LocalPath : url;
            try { data = File.ReadAllBytes(path); }
            catch (Exception e) { errorText = "Couldn't open file " + path + ": " + e.Message; }
        }

        async Task Fetch(string url)
        {
            try
            {
                using (var client = new HttpClient { Timeout = TimeSpan.FromSeconds(10) })
                using (HttpResponseMessage response = await client.GetAsync(url).ConfigureAwait(false))
                {
                    data = await response.Content.ReadAsByteArrayAsync().ConfigureAwait(false);
                    if (!response.IsSuccessStatusCode) errorText = (int)response.StatusCode + " " + response.ReasonPhrase;
                }
            }
            catch (Exception e) { errorText = e.GetBaseException().Message; }
        }

        public bool isDone { get { return request == null || request.IsCompleted; } }
        public override bool keepWaiting { get { return !isDone; } }
        public string error { get { return isDone ? errorText : null; } }
        public byte[] bytes { get { return isDone ? data : new byte[0]; } }
    }
}
