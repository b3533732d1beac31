// Stands in for Unity's UnityEngine.Networking.UnityWebRequest: real HTTP through HttpWebRequest on a
// background task; the outcome is handed to the thread that sent the request through its
// SynchronizationContext (the engine's frame loop), so isDone, the answer and the operation's
// completed event all change on the main thread during a frame.
using System;
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Text;
using System.Threading;
using System.Threading.Tasks;

namespace UnityEngine.Networking
{
    public class UnityWebRequest : IDisposable
    {
        public enum Result { InProgress, Success, ConnectionError, ProtocolError, DataProcessingError }

        readonly Dictionary<string, string> headers = new Dictionary<string, string>(StringComparer.OrdinalIgnoreCase);
        HttpWebRequest http;
        UnityWebRequestAsyncOperation operation;

        public string url { get; set; }
        public string method { get; set; }
        /// <summary>Seconds before the request is aborted; 0 means no timeout.</summary>
        public int timeout { get; set; }
        public bool useHttpContinue { get; set; } = true;
        public DownloadHandler downloadHandler { get; set; }
        public UploadHandler uploadHandler { get; set; }
        public long responseCode { get; private set; }
        public string error { get; private set; }
        public Result result { get; private set; } = Result.InProgress;
        public bool isDone { get; private set; }
        public bool isNetworkError => result == Result.ConnectionError;
        public bool isHttpError => result == Result.ProtocolError;

        public UnityWebRequest(string url, string method) { this.url = url; this.method = method; }

        public static UnityWebRequest Get(string uri) =>
            new UnityWebRequest(uri, "GET") { downloadHandler = new DownloadHandlerBuffer() };

        public static UnityWebRequest Put(string uri, string bodyData) =>
            new UnityWebRequest(uri, "PUT") { downloadHandler = new DownloadHandlerBuffer(), uploadHandler = new UploadHandlerRaw(Encoding.UTF8.GetBytes(bodyData)) };

        public void SetRequestHeader(string name, string value) => headers[name] = value;

        public UnityWebRequestAsyncOperation SendWebRequest()
        {
            if (operation != null) throw new InvalidOperationException("UnityWebRequest has already been sent; its request cannot be sent again");
            operation = new UnityWebRequestAsyncOperation(this);
            var mainThread = SynchronizationContext.Current;
            Task.Run(() =>
            {
                var outcome = Send();
                // When the sending thread has no SynchronizationContext, the outcome is published
                // on a thread-pool thread, so isDone and the completed event change off the
                // caller's thread. Unity always completes on the main thread.
                if (mainThread == null) Publish(outcome);
                else mainThread.Post(_ => Publish(outcome), null);
            });
            return operation;
        }

        void Publish((Result result, long code, string error, byte[] body) outcome)
        {
            (result, responseCode, error) = (outcome.result, outcome.code, outcome.error);
            if (outcome.body != null) downloadHandler?.Receive(outcome.body);
            isDone = true;
            operation.Finish();
        }

        (Result, long, string, byte[]) Send()
        {
            try
            {
                http = (HttpWebRequest)WebRequest.Create(url);
                http.Method = method;
                // ServicePoint is shared by every HttpWebRequest to the same host, so this setting
                // also reaches other requests. Unity's useHttpContinue holds for this request
                // only.
                http.ServicePoint.Expect100Continue = useHttpContinue;
                // HttpWebRequest applies these limits per call and per read, so a slow answer can
                // take longer than timeout seconds in all. Unity's timeout bounds the whole
                // request.
                http.Timeout = http.ReadWriteTimeout = timeout > 0 ? timeout * 1000 : Timeout.Infinite;
                if (uploadHandler != null) http.ContentType = uploadHandler.contentType ?? "application/octet-stream";
                foreach (var header in headers)
                    if (header.Key.Equals("Content-Type", StringComparison.OrdinalIgnoreCase)) http.ContentType = header.Value;
                    else if (header.Key.Equals("User-Agent", StringComparison.OrdinalIgnoreCase)) http.UserAgent = header.Value;
                    else if (header.Key.Equals("Accept", StringComparison.OrdinalIgnoreCase)) http.Accept = header.Value;
                    else http.Headers[header.Key] = header.Value;
                if (uploadHandler != null)
                {
                    http.ContentLength = uploadHandler.data.Length;
                    using (var body = http.GetRequestStream()) body.Write(uploadHandler.data, 0, uploadHandler.data.Length);
                }
                HttpWebResponse response;
                try { response = (HttpWebResponse)http.GetResponse(); }
                catch (WebException e) when (e.Response is HttpWebResponse errorResponse) { response = errorResponse; }
                using (response)
                using (var stream = response.GetResponseStream())
                using (var bytes = new MemoryStream())
                {
                    stream.CopyTo(bytes);
                    long code = (long)response.StatusCode;
                    return code >= 400
                        ? (Result.ProtocolError, code, $"HTTP/1.1 {code} {response.StatusDescription}", bytes.ToArray())
                        : (Result.Success, code, null, bytes.ToArray());
                }
            }
            catch (WebException e)
            {
                return (Result.ConnectionError, 0, e.Status == WebExceptionStatus.Timeout ? "Request timeout"
                    : e.Status == WebExceptionStatus.NameResolutionFailure ? "Cannot resolve destination host"
                    : e.Status == WebExceptionStatus.RequestCanceled ? "Request aborted"
                    : "Cannot connect to destination host", null);
            }
            catch (Exception e)
            {
                return (Result.ConnectionError, 0, e.Message, null);
            }
        }

        /// <summary>Aborts a request still in flight.</summary>
        public void Dispose()
        {
            if (!isDone) http?.Abort();
        }
    }
}
