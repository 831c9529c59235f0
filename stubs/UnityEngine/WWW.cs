// Stands in for UnityEngine.WWW and UnityEngine.WWWForm: real HTTP (GET, or POST of a form) run in the
// background; a coroutine yields on it until it is done; then text, bytes, error (null on success), texture.
using System;
using System.Collections.Generic;
using System.Net.Http;
using System.Text;
using System.Threading.Tasks;

namespace UnityEngine
{
    public class WWW : CustomYieldInstruction, IDisposable
    {
        static readonly HttpClient client = new HttpClient();
        readonly Task<Result> task;
        readonly string requestUrl;
        readonly int frame;
        Texture2D tex;

        class Result
        {
            public byte[] bytes = new byte[0];
            public string error;
        }

        public WWW(string url)
        {
            requestUrl = url;
            frame = Time.frameCount;
            task = Send(() => new HttpRequestMessage(HttpMethod.Get, url));
        }

        public WWW(string url, WWWForm form)
        {
            requestUrl = url;
            frame = Time.frameCount;
            task = Send(() =>
            {
                HttpRequestMessage m = new HttpRequestMessage(HttpMethod.Post, url);
                ByteArrayContent content = new ByteArrayContent(form.data);
                content.Headers.TryAddWithoutValidation("Content-Type", "application/x-www-form-urlencoded");
                m.Content = content;
                return m;
            });
        }

        static async Task<Result> Send(Func<HttpRequestMessage> make)
        {
            Result r = new Result();
            try
            {
                using (HttpResponseMessage resp = await client.SendAsync(make()).ConfigureAwait(false))
                {
                    r.bytes = await resp.Content.ReadAsByteArrayAsync().ConfigureAwait(false);
                    if (!resp.IsSuccessStatusCode) r.error = (int)resp.StatusCode + " " + resp.ReasonPhrase;
                }
            }
            catch (Exception e)
            {
                r.error = e.InnerException != null ? e.InnerException.Message : e.Message;
            }
            return r;
        }

        public string url
        {
            get { return requestUrl; }
        }

        /// <summary>As in the engine, a download is never done in the frame that started it.</summary>
        public bool isDone
        {
            get { return task.IsCompleted && Time.frameCount > frame; }
        }

        public override bool keepWaiting
        {
            get { return !isDone; }
        }

        public byte[] bytes
        {
            get { return isDone ? task.Result.bytes : new byte[0]; }
        }

        /// <summary>The body as UTF-8 ("" until done).</summary>
        public string text
        {
            get
            {
                byte[] b = bytes;
                bool bom = b.Length >= 3 && b[0] == 0xEF && b[1] == 0xBB && b[2] == 0xBF;
                return bom ? Encoding.UTF8.GetString(b, 3, b.Length - 3) : Encoding.UTF8.GetString(b);
            }
        }

        /// <summary>Null on success; the failure otherwise (and null while still running).</summary>
        public string error
        {
            get { return isDone ? task.Result.error : null; }
        }

        /// <summary>The body read as an image (its size when it is a PNG).</summary>
        public Texture2D texture
        {
            get
            {
                // This stub makes one texture and returns that same object on every later read,
                // even if the first read came before the download was done. Unity instead makes a
                // new Texture2D on each read of texture.
                if (tex == null)
                {
                    tex = new Texture2D(2, 2);
                    tex.LoadImage(bytes);
                }
                return tex;
            }
        }

        /// <summary>
        /// In this stub Dispose does nothing and the request runs on to its end. In Unity, Dispose
        /// aborts a download that is still running and frees it.
        /// </summary>
        public void Dispose()
        {
        }
    }

    public class WWWForm
    {
        readonly List<KeyValuePair<string, string>> fields = new List<KeyValuePair<string, string>>();

        public void AddField(string fieldName, string value)
        {
            fields.Add(new KeyValuePair<string, string>(fieldName, value ?? ""));
        }

        public void AddField(string fieldName, int i)
        {
            AddField(fieldName, i.ToString());
        }

        /// <summary>The fields, URL-encoded (name=value&amp;...).</summary>
        public byte[] data
        {
            get
            {
                StringBuilder sb = new StringBuilder();
                foreach (KeyValuePair<string, string> f in fields)
                {
                    if (sb.Length > 0) sb.Append('&');
                    sb.Append(Uri.EscapeDataString(f.Key)).Append('=').Append(Uri.EscapeDataString(f.Value));
                }
                return Encoding.UTF8.GetBytes(sb.ToString());
            }
        }
    }
}
