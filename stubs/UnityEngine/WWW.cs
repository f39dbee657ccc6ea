// Stand-in for UnityEngine.WWW: reads plain paths and file:// URLs at once, http(s):// through HttpClient.
using System;
using System.IO;
using System.Net.Http;
using System.Text;
using System.Threading.Tasks;

namespace UnityEngine
{
    public class WWW : CustomYieldInstruction
    {
        static readonly HttpClient http = new HttpClient { Timeout = TimeSpan.FromSeconds(30) };
        readonly Task<(byte[], string)> request;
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

        static async Task<(byte[], string)> Fetch(string url)
        {
            try
            {
                using var response = await http.GetAsync(url).ConfigureAwait(false);
                var body = await response.Content.ReadAsByteArrayAsync().ConfigureAwait(false);
                return (body, response.IsSuccessStatusCode ? null : $"{(int)response.StatusCode} {response.ReasonPhrase}");
            }
            catch (Exception e) { return (new byte[0], e.Message); }
        }

        public bool isDone
        {
            get
            {
                if (!done && request.IsCompleted)
                {
                    (data, failure) = request.Result;
                    done = true;
                }
                return done;
            }
        }

        public byte[] bytes => isDone ? data : new byte[0];
        public string error => isDone ? failure : null;
        public string text => new UTF8Encoding(false).GetString(bytes).TrimStart('\uFEFF');
        public override bool keepWaiting => !isDone;

        public void LoadImageIntoTexture(Texture2D texture)
        {
            var (w, h) = ImageSize(bytes);
            texture.width = w;
            texture.height = h;
        }

        static (int, int) ImageSize(byte[] b)
        {
            if (b.Length >= 24 && b[0] == 0x89 && b[1] == 'P' && b[2] == 'N' && b[3] == 'G')
                return (BigEndian(b, 16, 4), BigEndian(b, 20, 4));
            if (b.Length >= 4 && b[0] == 0xFF && b[1] == 0xD8)
            {
                int i = 2;
                while (i + 9 < b.Length)
                {
                    if (b[i] != 0xFF) { i++; continue; }
                    int marker = b[i + 1];
                    if (marker == 0xFF || marker == 0x01 || (marker >= 0xD0 && marker <= 0xD9)) { i += marker == 0xFF ? 1 : 2; continue; }
                    if (marker >= 0xC0 && marker <= 0xCF && marker != 0xC4 && marker != 0xC8 && marker != 0xCC)
                        return (BigEndian(b, i + 7, 2), BigEndian(b, i + 5, 2));
                    i += 2 + BigEndian(b, i + 2, 2);
                }
            }
            return (8, 8);
        }

        static int BigEndian(byte[] b, int at, int count)
        {
            int v = 0;
            for (int k = 0; k < count; k++) v = (v << 8) | b[at + k];
            return v;
        }
    }
}
