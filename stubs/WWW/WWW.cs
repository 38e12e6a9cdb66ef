// Stand-in for Unity's WWW (legacy web request): a real HTTP GET through .NET's HttpClient, started at construction.
// Settings: GAME_OFFLINE (any value) stands for a phone without internet: every request fails at once, as the tests want it.
using System;
using System.Net.Http;
using System.Text;
using System.Threading.Tasks;

namespace UnityEngine
{
    public partial class WWW : CustomYieldInstruction
    {
        static readonly HttpClient client = new HttpClient();
        volatile bool done;
        byte[] data;
        string err;

        public WWW(string url)
        {
            if (string.IsNullOrEmpty(Environment.GetEnvironmentVariable("GAME_OFFLINE"))) Task.Run(() => Fetch(url));
            else { err = "Cannot resolve destination host"; done = true; }
        }

        async Task Fetch(string url)
        {
            try
            {
                using (var resp = await client.GetAsync(url))
                {
                    data = await resp.Content.ReadAsByteArrayAsync();
                    if (!resp.IsSuccessStatusCode) err = (int)resp.StatusCode + " " + resp.ReasonPhrase;
                }
            }
            catch (Exception e) { err = e.InnerException != null ? e.InnerException.Message : e.Message; }
            done = true;
        }

        public bool isDone { get { return done; } }
        public override bool keepWaiting { get { return !done; } }
        public string error { get { return done ? err : null; } }
        public string text { get { return done && data != null ? Encoding.UTF8.GetString(data) : ""; } }
        // Unity decodes the bytes (PNG/JPG) here; the Texture2D stand-in has no LoadImage yet, so this is Unity's 8x8 placeholder for undecodable data.
        public Texture2D texture { get { return new Texture2D(8, 8, TextureFormat.RGBA32, false); } }
    }
}
