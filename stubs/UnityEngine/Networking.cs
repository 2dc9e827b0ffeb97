// Stand-in for the Unity engine's web requests (not Unity's code): a real form POST through .NET's HttpClient,
// which honours the standard http_proxy setting. Send() waits for the answer.
using System;
using System.Collections.Generic;
using System.Net.Http;

namespace UnityEngine
{
    public class WWWForm
    {
        internal readonly List<KeyValuePair<string, string>> fields = new List<KeyValuePair<string, string>>();

        public void AddField(string fieldName, string value)
        {
            fields.Add(new KeyValuePair<string, string>(fieldName, value));
        }

        public void AddField(string fieldName, int i)
        {
            AddField(fieldName, i.ToString());
        }
    }
}

namespace UnityEngine.Networking
{
    public class UploadHandler
    {
        public byte[] data { get; internal set; }
    }

    public class DownloadHandler
    {
        public string text { get; internal set; }
    }

    public class DownloadHandlerBuffer : DownloadHandler
    {
    }

    public class UnityWebRequest : IDisposable
    {
        static readonly HttpClient client = new HttpClient { Timeout = TimeSpan.FromSeconds(10) };

        string url;

        public UploadHandler uploadHandler { get; private set; }
        public DownloadHandler downloadHandler { get; set; }
        public bool isError { get; private set; }
        public string error { get; private set; }
        public long responseCode { get; private set; }

        public static UnityWebRequest Post(string uri, WWWForm form)
        {
            byte[] data = new FormUrlEncodedContent(form.fields).ReadAsByteArrayAsync().Result;
            return new UnityWebRequest { url = uri, uploadHandler = new UploadHandler { data = data }, downloadHandler = new DownloadHandlerBuffer() };
        }

        /// <summary>
        /// Send blocks until the answer or a failure comes, unlike Unity, whose Send returns at
        /// once and completes the request over later frames.
        /// </summary>
        public AsyncOperation Send()
        {
            try
            {
                ByteArrayContent content = new ByteArrayContent(uploadHandler.data);
                content.Headers.ContentType = new System.Net.Http.Headers.MediaTypeHeaderValue("application/x-www-form-urlencoded");
                HttpResponseMessage response = client.PostAsync(url, content).Result;
                downloadHandler.text = response.Content.ReadAsStringAsync().Result;
                responseCode = (long)response.StatusCode;
                error = response.IsSuccessStatusCode ? null : "HTTP " + responseCode + " " + response.ReasonPhrase;
            }
            catch (Exception e)
            {
                isError = true;
                error = e.GetBaseException().Message;
            }
            return new AsyncOperation();
        }

        public void Dispose()
        {
        }
    }
}
