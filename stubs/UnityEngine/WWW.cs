// Stand-in for UnityEngine.WWW: reads plain paths and file:// URLs at once, http(s):// through HttpClient; a failed read or an HTTP error status sets error.
using System;
using System.IO;
using System.Net.Http;
using System.Threading.Tasks;

namespace UnityEngine
{
    public class WWW
    {
        static readonly HttpClient http = new HttpClient { Timeout = TimeSpan.FromSeconds(30) };
        readonly Task<byte[]> request;
        byte[] data = new byte[0];
        string failure;
        bool done;

        public WWW(string url)
        {
            if (url.StartsWith("http://", StringComparison.OrdinalIgnoreCase) || url.StartsWith("https://", StringComparison.OrdinalIgnoreCase))
            {
                request = Fetch(url);
                return;
            }
            try { data = File.ReadAllBytes(url.StartsWith("file://", StringComparison.OrdinalIgnoreCase) ? new Uri(url).LocalPath : url); }
            catch (Exception e) { failure = e.Message; }
            done = true;
        }

        async Task<byte[]> Fetch(string url)
        {
            try
            {
                using var response = await http.GetAsync(url).ConfigureAwait(false);
                if (!response.IsSuccessStatusCode) failure = (int)response.StatusCode + " " + response.ReasonPhrase;
                return await response.Content.ReadAsByteArrayAsync().ConfigureAwait(false);
            }
            catch (Exception e) { failure = e.Message; return new byte[0]; }
        }

        public bool isDone
        {
            get
            {
                if (!done && request.IsCompleted)
                {
                    data = request.Result;
                    done = true;
                }
                return done;
            }
        }

        public byte[] bytes => isDone ? data : new byte[0];

        public string error => isDone ? failure : null;

        /// <summary>
        /// Unity decodes PNG or JPG pixel data into the texture. Here only the PNG header's width
        /// and height are copied, and any other data leaves the texture unchanged.
        /// </summary>
        public void LoadImageIntoTexture(Texture2D texture)
        {
            byte[] b = bytes;
            if (b.Length < 24 || b[0] != 0x89 || b[1] != 'P' || b[2] != 'N' || b[3] != 'G') return;
            texture.width = BigEndian(b, 16, 4);
            texture.height = BigEndian(b, 20, 4);
        }

        static int BigEndian(byte[] b, int at, int count)
        {
            int v = 0;
            for (int k = 0; k < count; k++) v = (v << 8) | b[at + k];
            return v;
        }
    }
}
