// Stand-in for the Unity engine's WWW: a real HTTP GET on a background task, usable with
// `yield return`: the waiting coroutine resumes the next frame, once the answer has come, so the
// fixed-step frames never outrun the network. The setting WWW_BASE_URL (environment variable)
// sends every request to another base address (scheme, host and port replaced, path kept), so
// runs and tests ask this machine.
using System;
using System.Net.Http;
using System.Threading.Tasks;

namespace UnityEngine
{
    public class WWW
    {
        static readonly HttpClient client = new HttpClient { Timeout = TimeSpan.FromSeconds(10) };
        readonly Task request;
        byte[] bytes = new byte[0];
        readonly string url;

        public WWW(string url)
        {
            this.url = Redirect(url);
            request = Task.Run(async () =>
            {
                try { bytes = await client.GetByteArrayAsync(this.url); }
                catch (Exception) { }
            });
        }

        static string Redirect(string url)
        {
            string baseUrl = Environment.GetEnvironmentVariable("WWW_BASE_URL");
            if (string.IsNullOrEmpty(baseUrl)) return url;
            return new Uri(new Uri(baseUrl), new Uri(url).PathAndQuery).ToString();
        }

        public bool isDone { get { return request.IsCompleted; } }
        internal bool Finish()
        {
            request.Wait();
            return true;
        }
        public int bytesDownloaded { get { return isDone ? bytes.Length : 0; } }
    }
}
