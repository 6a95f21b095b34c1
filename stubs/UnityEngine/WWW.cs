// Stand-in for the Unity engine's WWW: reads a file or an http address for real, in the background,
// and a coroutine that yields it waits until it is done.
using System;
using System.Collections.Generic;
using System.IO;
using System.Net.Http;
using System.Text;
using System.Threading.Tasks;

namespace UnityEngine
{

    public class WWW : IDisposable
    {
        static readonly HttpClient client = new HttpClient { Timeout = TimeSpan.FromSeconds(30) };
        readonly Task<byte[]> task;
        public readonly string url;
        volatile string errorText;

        public WWW(string url) : this(url, (byte[])null, null) { }
        public WWW(string url, byte[] postData) : this(url, postData, null) { }

        public WWW(string url, byte[] postData, Dictionary<string, string> headers)
        {
            this.url = url;
            task = Task.Run(() => Fetch(url, postData, headers));
        }

        async Task<byte[]> Fetch(string address, byte[] postData, Dictionary<string, string> headers)
        {
            try
            {
                if (!address.StartsWith("http", StringComparison.OrdinalIgnoreCase))
                    return File.ReadAllBytes(address.StartsWith("file://") ? new Uri(address).LocalPath : address);
                var request = new HttpRequestMessage(postData == null ? HttpMethod.Get : HttpMethod.Post, address);
                if (postData != null)
                {
                    request.Content = new ByteArrayContent(postData);
                    if (headers != null && headers.TryGetValue("Content-Type", out string ct))
                        request.Content.Headers.TryAddWithoutValidation("Content-Type", ct);
                }
                HttpResponseMessage response = await client.SendAsync(request);
                byte[] body = await response.Content.ReadAsByteArrayAsync();
                if (!response.IsSuccessStatusCode) errorText = (int)response.StatusCode + " " + response.ReasonPhrase;
                return body;
            }
            catch (Exception e)
            {
                errorText = e.GetBaseException().Message;
                return new byte[0];
            }
        }

        public bool isDone { get { return task.IsCompleted; } }
        /// <summary>
        /// progress is only 0 or 1 here, unlike Unity, which reports fractions while a download
        /// runs.
        /// </summary>
        public float progress { get { return isDone ? 1f : 0f; } }
        public string error { get { return isDone ? errorText : null; } }
        public byte[] bytes { get { return isDone ? task.Result : new byte[0]; } }
        public string text { get { return Encoding.UTF8.GetString(bytes); } }
        /// <summary>
        /// Dispose does nothing and the fetch keeps running, unlike Unity, where it aborts a
        /// request in progress.
        /// </summary>
        public void Dispose() { }
    }
}
