// Stand-in for the Unity engine (UnityEngine.Networking.UnityWebRequest): real HTTP through HttpClient, not Unity's code.
using System;
using System.Collections.Generic;
using System.Net.Http;
using System.Text;
using System.Threading;
using System.Threading.Tasks;

namespace UnityEngine.Networking
{
    public class UnityWebRequest : IDisposable
    {
        private static readonly HttpClient client = new HttpClient();

        private readonly string method;
        private readonly string url;
        private readonly byte[] body;
        private readonly List<KeyValuePair<string, string>> headers = new List<KeyValuePair<string, string>>();
        private readonly CancellationTokenSource cancel = new CancellationTokenSource();
        private Task<HttpResponseMessage> task;

        private UnityWebRequest(string method, string url, byte[] body)
        {
            this.method = method;
            this.url = url;
            this.body = body;
        }

        public static UnityWebRequest Put(string uri, string bodyData)
        {
            return new UnityWebRequest("PUT", uri, Encoding.UTF8.GetBytes(bodyData ?? ""));
        }

        public bool isError { get; private set; }

        public long responseCode { get; private set; }

        public string error { get; private set; }

        /// <summary>
        /// Nothing is checked here, unlike Unity, which throws on an empty header name or on a
        /// header that scripts may not set.
        /// </summary>
        public void SetRequestHeader(string name, string value)
        {
            headers.Add(new KeyValuePair<string, string>(name, value));
        }

        // The request runs on a task; the operation is done on the first frame after it finished.
        public AsyncOperation Send()
        {
            // A second Send on the same request is not refused here, unlike Unity, which throws
            // when a request is sent twice.
            AsyncOperation op = new AsyncOperation();
            HttpRequestMessage request = new HttpRequestMessage(new HttpMethod(method), url);
            request.Content = new ByteArrayContent(body);
            foreach (KeyValuePair<string, string> h in headers)
            {
                if (!request.Headers.TryAddWithoutValidation(h.Key, h.Value))
                {
                    request.Content.Headers.Remove(h.Key);
                    request.Content.Headers.TryAddWithoutValidation(h.Key, h.Value);
                }
            }
            task = client.SendAsync(request, cancel.Token);
            EngineStandIn.FrameRunner.Poll(() =>
            {
                if (!task.IsCompleted)
                {
                    return false;
                }
                Finish();
                op.progress = 1f;
                op.isDone = true;
                return true;
            });
            return op;
        }

        public void Abort()
        {
            cancel.Cancel();
        }

        public void Dispose()
        {
            cancel.Cancel();
        }

        private void Finish()
        {
            if (task.IsCompletedSuccessfully)
            {
                using (HttpResponseMessage response = task.Result)
                {
                    responseCode = (long)response.StatusCode;
                    if (!response.IsSuccessStatusCode)
                    {
                        error = "HTTP/1.1 " + responseCode + " " + response.ReasonPhrase;
                    }
                }
            }
            else
            {
                isError = true;
                error = task.IsCanceled ? "Request aborted" : task.Exception.GetBaseException().Message;
            }
        }
    }
}
