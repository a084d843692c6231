// Stand-in for UnityEngine.Networking (Unity engine): UnityWebRequest over System.Net.Http.HttpClient, download/upload handlers, WWWForm, WWW
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net.Http;
using System.Net.Sockets;
using System.Text;
using System.Threading;
using System.Threading.Tasks;
using System.Web;

namespace UnityEngine.Networking
{
    /// <summary>
    /// The HTTP exchange runs on a worker task (HttpClient); everything the project sees (response code,
    /// headers, handler callbacks, isDone, completed) is handed over on the frame-loop thread when the
    /// request is polled by EngineLoop.RunFrame or through isDone.
    /// </summary>
    public class UnityWebRequest : IDisposable
    {
        public const string kHttpVerbGET = "GET", kHttpVerbHEAD = "HEAD", kHttpVerbPOST = "POST", kHttpVerbPUT = "PUT", kHttpVerbCREATE = "CREATE", kHttpVerbDELETE = "DELETE";
        public const int kNoTimeout = 0;

        public enum Result { InProgress = 0, Success = 1, ConnectionError = 2, ProtocolError = 3, DataProcessingError = 4 }

        static readonly HttpClient s_Client = new HttpClient(new HttpClientHandler { AllowAutoRedirect = true, AutomaticDecompression = System.Net.DecompressionMethods.All })
        { Timeout = Timeout.InfiniteTimeSpan };

        readonly Dictionary<string, string> m_RequestHeaders = new Dictionary<string, string>(StringComparer.OrdinalIgnoreCase);
        Dictionary<string, string> m_ResponseHeaders;
        UnityWebRequestAsyncOperation m_Operation;
        CancellationTokenSource m_Cancel;
        Task m_Task;
        bool m_Aborted, m_Done, m_HeadersDelivered, m_Settled;

        // Written by the worker task, read on the frame thread.
        readonly ConcurrentQueue<byte[]> m_Chunks = new ConcurrentQueue<byte[]>();
        volatile HttpResponseSnapshot m_Snapshot;
        long m_BytesReceivedByWorker;
        class HttpResponseSnapshot { public long Code; public Dictionary<string, string> Headers; public long? Length; }

        public UnityWebRequest() { }
        public UnityWebRequest(string url) { this.url = url; }
        public UnityWebRequest(Uri uri) { url = uri.AbsoluteUri; }
        public UnityWebRequest(string url, string method) { this.url = url; this.method = method; }
        public UnityWebRequest(Uri uri, string method) : this(uri.AbsoluteUri, method) { }
        public UnityWebRequest(string url, string method, DownloadHandler downloadHandler, UploadHandler uploadHandler)
        { this.url = url; this.method = method; this.downloadHandler = downloadHandler; this.uploadHandler = uploadHandler; }
        public UnityWebRequest(Uri uri, string method, DownloadHandler downloadHandler, UploadHandler uploadHandler)
            : this(uri.AbsoluteUri, method, downloadHandler, uploadHandler) { }

        public string url { get; set; }
        public Uri uri { get => new Uri(url); set => url = value.AbsoluteUri; }
        public string method { get; set; } = kHttpVerbGET;
        public DownloadHandler downloadHandler { get; set; }
        public UploadHandler uploadHandler { get; set; }
        public CertificateHandler certificateHandler { get; set; }
        public bool disposeDownloadHandlerOnDispose { get; set; } = true;
        public bool disposeUploadHandlerOnDispose { get; set; } = true;
        public bool disposeCertificateHandlerOnDispose { get; set; } = true;
        /// <summary>Seconds; 0 means no time-out.</summary>
        public int timeout { get; set; }
        /// <summary>
        /// Not applied in this stub: redirects follow the default limit of the shared
        /// HttpClientHandler, whereas Unity stops following redirects after this many and fails the
        /// request.
        /// </summary>
        public int redirectLimit { get; set; } = 32;
        public bool chunkedTransfer { get; set; }
        /// <summary>
        /// Ignored here, so no Expect: 100-continue header is added from this flag, unlike Unity,
        /// which sends that header while this is true.
        /// </summary>
        public bool useHttpContinue { get; set; } = true;

        public long responseCode { get; private set; }
        public string error { get; private set; }
        public Result result { get; private set; } = Result.InProgress;
        public bool isDone { get { if (!m_Done && m_Task != null) Pump(); return m_Done; } }
        [Obsolete("Use result")] public bool isNetworkError => result == Result.ConnectionError;
        [Obsolete("Use result")] public bool isHttpError => result == Result.ProtocolError;
        public bool isModifiable => m_Task == null;
        public ulong downloadedBytes { get; private set; }
        public ulong uploadedBytes { get; private set; }
        /// <summary>
        /// Only -1 before sending, 0 until the response headers arrive and 1 after that, unlike
        /// Unity, which reports the fraction of the body uploaded so far.
        /// </summary>
        public float uploadProgress => m_Task == null ? -1f : m_Snapshot != null || m_Done ? 1f : 0f;
        public float downloadProgress
        {
            get
            {
                if (m_Task == null) return -1f;
                return downloadHandler != null ? downloadHandler.ProgressFor(this) : TransferProgress;
            }
        }
        internal float TransferProgress
        {
            get
            {
                if (m_Done) return 1f;
                var length = m_Snapshot?.Length;
                return length > 0 ? Mathf.Clamp01((float)downloadedBytes / length.Value) : 0f;
            }
        }

        public void SetRequestHeader(string name, string value)
        {
            if (m_Task != null) throw new InvalidOperationException("UnityWebRequest has already been sent; its request headers cannot be altered");
            m_RequestHeaders[name] = value;
        }
        public string GetRequestHeader(string name) => m_RequestHeaders.TryGetValue(name, out var v) ? v : null;
        public string GetResponseHeader(string name) => m_ResponseHeaders != null && m_ResponseHeaders.TryGetValue(name, out var v) ? v : null;
        public Dictionary<string, string> GetResponseHeaders() => m_ResponseHeaders == null ? null : new Dictionary<string, string>(m_ResponseHeaders);

        public UnityWebRequestAsyncOperation SendWebRequest()
        {
            if (m_Task != null) throw new InvalidOperationException("UnityWebRequest has already been sent; create a new one to send again");
            m_Cancel = new CancellationTokenSource();
            if (timeout > 0) m_Cancel.CancelAfter(TimeSpan.FromSeconds(timeout));
            var body = uploadHandler?.data;
            var contentType = GetRequestHeader("Content-Type") ?? uploadHandler?.contentType ?? "application/octet-stream";
            var headers = m_RequestHeaders.ToList();
            var target = url;
            var verb = method;
            var token = m_Cancel.Token;
            m_Task = Task.Run(() => Exchange(target, verb, headers, body, contentType, token));
            m_Operation = new UnityWebRequestAsyncOperation(this);
            return m_Operation;
        }
        [Obsolete("Use SendWebRequest")] public AsyncOperation Send() => SendWebRequest();

        /// <summary>Worker side: sends the request and queues the body chunks as they arrive.</summary>
        async Task Exchange(string target, string verb, List<KeyValuePair<string, string>> headers, byte[] body, string contentType, CancellationToken token)
        {
            var u = new Uri(target);
            if (u.IsFile)
            {
                // A bundle's files are not read here: DownloadHandlerAssetBundle opens it from AssetBundle.LocalFolder by name.
                var bytes = downloadHandler is DownloadHandlerAssetBundle ? new byte[0] : await File.ReadAllBytesAsync(u.LocalPath, token);
                m_Snapshot = new HttpResponseSnapshot { Code = 200, Headers = new Dictionary<string, string>(StringComparer.OrdinalIgnoreCase) { ["Content-Length"] = bytes.Length.ToString() }, Length = bytes.Length };
                m_Chunks.Enqueue(bytes);
                Interlocked.Add(ref m_BytesReceivedByWorker, bytes.Length);
                return;
            }
            using var message = new HttpRequestMessage(new HttpMethod(verb), u);
            if (body != null)
            {
                message.Content = new ByteArrayContent(body);
                message.Content.Headers.TryAddWithoutValidation("Content-Type", contentType);
            }
            foreach (var h in headers)
            {
                if (string.Equals(h.Key, "Content-Type", StringComparison.OrdinalIgnoreCase)) continue;
                if (!message.Headers.TryAddWithoutValidation(h.Key, h.Value)) message.Content?.Headers.TryAddWithoutValidation(h.Key, h.Value);
            }
            using var response = await s_Client.SendAsync(message, HttpCompletionOption.ResponseHeadersRead, token);
            var all = new Dictionary<string, string>(StringComparer.OrdinalIgnoreCase);
            foreach (var h in response.Headers) all[h.Key] = string.Join(", ", h.Value);
            foreach (var h in response.Content.Headers) all[h.Key] = string.Join(", ", h.Value);
            m_Snapshot = new HttpResponseSnapshot { Code = (long)response.StatusCode, Headers = all, Length = response.Content.Headers.ContentLength };
            if (verb == kHttpVerbHEAD) return;
            using var stream = await response.Content.ReadAsStreamAsync(token);
            var buffer = new byte[64 * 1024];
            int n;
            while ((n = await stream.ReadAsync(buffer, 0, buffer.Length, token)) > 0)
            {
                m_Chunks.Enqueue(buffer.AsSpan(0, n).ToArray());
                Interlocked.Add(ref m_BytesReceivedByWorker, n);
            }
        }

        /// <summary>Frame-thread side: hands over what the worker has so far; true once the request is done.</summary>
        internal bool Pump()
        {
            if (m_Done) return true;
            if (!m_Settled)
            {
                // The first poll gives the worker up to two seconds to finish, so a stall of this machine
                // (a busy core, a collection) does not carry the answer into a later frame than usual.
                m_Settled = true;
                // Unity itself does not block the main thread while waiting on a request; this
                // wait belongs to the stub alone.
                try { m_Task.Wait(2000); } catch (AggregateException) { }
            }
            var completed = m_Task.IsCompleted; // read first, so the headers and body the worker wrote before finishing are all seen below
            var snapshot = m_Snapshot;
            if (!m_HeadersDelivered && snapshot != null)
            {
                m_HeadersDelivered = true;
                responseCode = snapshot.Code;
                m_ResponseHeaders = snapshot.Headers;
                if (uploadHandler?.data != null) uploadedBytes = (ulong)uploadHandler.data.Length;
                if (snapshot.Length != null) downloadHandler?.DeliverContentLength((ulong)snapshot.Length.Value);
            }
            while (!m_Aborted && m_Chunks.TryDequeue(out var chunk))
            {
                downloadedBytes += (ulong)chunk.Length;
                if (downloadHandler != null && !downloadHandler.DeliverData(chunk)) { Abort(); break; }
            }
            if (!completed || !m_Aborted && !m_Chunks.IsEmpty) return false;
            Finish();
            return true;
        }

        void Finish()
        {
            var e = m_Task.Exception?.GetBaseException();
            if (m_Aborted) Fail("Request aborted");
            else if (m_Task.IsCanceled || e is OperationCanceledException) Fail(timeout > 0 ? "Request timeout" : "Request aborted");
            else if (e != null) Fail(ConnectionErrorText(e));
            else if (responseCode >= 400)
            {
                result = Result.ProtocolError;
                error = $"HTTP/1.1 {responseCode} {ReasonPhrase(responseCode)}";
            }
            else result = Result.Success;
            m_Done = true;
            if (downloadHandler != null)
            {
                try { downloadHandler.Finish(this); }
                catch (Exception ex) { Debug.LogException(ex); }
                if (result == Result.Success && downloadHandler.error != null) { result = Result.DataProcessingError; error = downloadHandler.error; }
            }
        }

        void Fail(string text) { result = Result.ConnectionError; error = text; }

        static string ConnectionErrorText(Exception e)
        {
            for (var x = e; x != null; x = x.InnerException)
            {
                if (x is SocketException se)
                    return se.SocketErrorCode == SocketError.HostNotFound || se.SocketErrorCode == SocketError.NoData ? "Cannot resolve destination host" : "Cannot connect to destination host";
                if (x is FileNotFoundException || x is DirectoryNotFoundException) return "Cannot connect to destination host";
            }
            return e is HttpRequestException ? "Cannot connect to destination host" : e.Message;
        }

        static string ReasonPhrase(long code)
        {
            var text = ((System.Net.HttpStatusCode)code).ToString();
            return text == code.ToString() ? "" : string.Concat(text.Select((c, i) => i > 0 && char.IsUpper(c) ? " " + c : c.ToString()));
        }

        public void Abort()
        {
            if (m_Task == null || m_Done) return;
            m_Aborted = true;
            m_Cancel?.Cancel();
        }

        public void Dispose()
        {
            Abort();
            if (disposeDownloadHandlerOnDispose) downloadHandler?.Dispose();
            if (disposeUploadHandlerOnDispose) uploadHandler?.Dispose();
            if (disposeCertificateHandlerOnDispose) certificateHandler?.Dispose();
        }

        // --- helpers ----------------------------------------------------------------------
        public static UnityWebRequest Get(string uri) => new UnityWebRequest(uri, kHttpVerbGET, new DownloadHandlerBuffer(), null);
        public static UnityWebRequest Get(Uri uri) => Get(uri.AbsoluteUri);
        public static UnityWebRequest Delete(string uri) => new UnityWebRequest(uri, kHttpVerbDELETE);
        public static UnityWebRequest Delete(Uri uri) => Delete(uri.AbsoluteUri);
        public static UnityWebRequest Head(string uri) => new UnityWebRequest(uri, kHttpVerbHEAD);
        public static UnityWebRequest Head(Uri uri) => Head(uri.AbsoluteUri);
        public static UnityWebRequest Put(string uri, byte[] bodyData)
            => new UnityWebRequest(uri, kHttpVerbPUT, new DownloadHandlerBuffer(), new UploadHandlerRaw(bodyData));
        public static UnityWebRequest Put(string uri, string bodyData) => Put(uri, Encoding.UTF8.GetBytes(bodyData ?? ""));
        public static UnityWebRequest Put(Uri uri, byte[] bodyData) => Put(uri.AbsoluteUri, bodyData);
        public static UnityWebRequest Put(Uri uri, string bodyData) => Put(uri.AbsoluteUri, bodyData);
        /// <summary>The string is URL-encoded and sent as application/x-www-form-urlencoded.</summary>
        public static UnityWebRequest Post(string uri, string postData)
        {
            var bytes = Encoding.UTF8.GetBytes(string.IsNullOrEmpty(postData) ? "" : EscapeURL(postData));
            return new UnityWebRequest(uri, kHttpVerbPOST, new DownloadHandlerBuffer(), new UploadHandlerRaw(bytes) { contentType = "application/x-www-form-urlencoded" });
        }
        public static UnityWebRequest Post(string uri, string postData, string contentType)
            => new UnityWebRequest(uri, kHttpVerbPOST, new DownloadHandlerBuffer(), new UploadHandlerRaw(Encoding.UTF8.GetBytes(postData ?? "")) { contentType = contentType });
        public static UnityWebRequest Post(string uri, WWWForm formData)
        {
            var request = new UnityWebRequest(uri, kHttpVerbPOST, new DownloadHandlerBuffer(), new UploadHandlerRaw(formData.data));
            foreach (var h in formData.headers) request.SetRequestHeader(h.Key, h.Value);
            return request;
        }
        public static UnityWebRequest Post(string uri, Dictionary<string, string> formFields)
            => new UnityWebRequest(uri, kHttpVerbPOST, new DownloadHandlerBuffer(), new UploadHandlerRaw(SerializeSimpleForm(formFields)) { contentType = "application/x-www-form-urlencoded" });
        public static UnityWebRequest Post(Uri uri, string postData) => Post(uri.AbsoluteUri, postData);
        public static UnityWebRequest Post(Uri uri, WWWForm formData) => Post(uri.AbsoluteUri, formData);

        public static byte[] SerializeSimpleForm(Dictionary<string, string> formFields)
            => Encoding.UTF8.GetBytes(string.Join("&", formFields.Select(kv => EscapeURL(kv.Key) + "=" + EscapeURL(kv.Value))));
        public static string EscapeURL(string s) => EscapeURL(s, Encoding.UTF8);
        public static string EscapeURL(string s, Encoding e) => s == null ? null : HttpUtility.UrlEncode(s, e);
        public static string UnEscapeURL(string s) => UnEscapeURL(s, Encoding.UTF8);
        public static string UnEscapeURL(string s, Encoding e) => s == null ? null : HttpUtility.UrlDecode(s, e);
        /// <summary>
        /// An empty body in this stub, so any cookies kept by the shared client's handler stay in
        /// place, unlike Unity, which clears its cookie cache.
        /// </summary>
        public static void ClearCookieCache() { }
    }

    public class UnityWebRequestAsyncOperation : AsyncOperation
    {
        internal UnityWebRequestAsyncOperation(UnityWebRequest request) : base(false) { webRequest = request; }
        public UnityWebRequest webRequest { get; }
        internal override bool PollsWhenQueried => true;
        internal override bool TryFinish() => webRequest.Pump();
    }

    public class CertificateHandler : IDisposable
    {
        /// <summary>
        /// Never called in this stub, because Exchange ignores certificateHandler and certificates
        /// go through HttpClient's default validation; Unity calls this for each server
        /// certificate.
        /// </summary>
        protected virtual bool ValidateCertificate(byte[] certificateData) => false;
        public void Dispose() { }
    }

    // --- download handlers ------------------------------------------------------------------
    public class DownloadHandler : IDisposable
    {
        internal DownloadHandler() { }

        public bool isDone { get; private set; }
        public string error { get; protected set; }
        public byte[] data => GetData();
        public string text => GetText();

        protected virtual byte[] GetData() => null;
        protected virtual string GetText() { var d = GetData(); return d == null ? null : Encoding.UTF8.GetString(d); }
        protected virtual bool ReceiveData(byte[] data, int dataLength) => true;
        protected virtual void ReceiveContentLengthHeader(ulong contentLength) => ReceiveContentLength((int)contentLength);
        [Obsolete("Use ReceiveContentLengthHeader")] protected virtual void ReceiveContentLength(int contentLength) { }
        protected virtual void CompleteContent() { }
        protected virtual float GetProgress() => m_Request?.TransferProgress ?? 0f;
        public virtual void Dispose() { }

        UnityWebRequest m_Request;
        internal float ProgressFor(UnityWebRequest request) { m_Request = request; return GetProgress(); }
        internal bool DeliverData(byte[] chunk) => ReceiveData(chunk, chunk.Length);
        internal void DeliverContentLength(ulong length) => ReceiveContentLengthHeader(length);
        internal virtual void Finish(UnityWebRequest request)
        {
            m_Request = request;
            isDone = true;
            CompleteContent();
        }

        protected static T GetCheckedDownloader<T>(UnityWebRequest www) where T : DownloadHandler
        {
            if (www == null) throw new NullReferenceException("Cannot get content from a null UnityWebRequest object");
            if (!www.isDone) throw new InvalidOperationException("Cannot get content from an unfinished UnityWebRequest object");
            if (www.result == UnityWebRequest.Result.ProtocolError || www.result == UnityWebRequest.Result.ConnectionError) throw new InvalidOperationException(www.error);
            return (T)www.downloadHandler;
        }
    }

    public sealed class DownloadHandlerBuffer : DownloadHandler
    {
        readonly MemoryStream m_Buffer = new MemoryStream();
        public DownloadHandlerBuffer() { }
        protected override bool ReceiveData(byte[] data, int dataLength) { m_Buffer.Write(data, 0, dataLength); return true; }
        protected override byte[] GetData() => m_Buffer.ToArray();
        public static string GetContent(UnityWebRequest www) => GetCheckedDownloader<DownloadHandlerBuffer>(www).text;
    }

    public class DownloadHandlerScript : DownloadHandler
    {
        public DownloadHandlerScript() { }
        public DownloadHandlerScript(byte[] preallocatedBuffer) { }
    }

    public sealed class DownloadHandlerFile : DownloadHandler
    {
        readonly string m_Path;
        FileStream m_Stream;
        public DownloadHandlerFile(string path) : this(path, false) { }
        public DownloadHandlerFile(string path, bool append)
        {
            m_Path = path;
            Directory.CreateDirectory(Path.GetDirectoryName(Path.GetFullPath(path)));
            m_Stream = new FileStream(path, append ? FileMode.Append : FileMode.Create, FileAccess.Write);
        }
        public bool removeFileOnAbort { get; set; }
        protected override bool ReceiveData(byte[] data, int dataLength) { m_Stream.Write(data, 0, dataLength); return true; }
        protected override byte[] GetData() => throw new NotSupportedException("Raw data access is not supported");
        internal override void Finish(UnityWebRequest request)
        {
            m_Stream?.Dispose();
            m_Stream = null;
            if (request.result != UnityWebRequest.Result.Success && removeFileOnAbort && File.Exists(m_Path)) File.Delete(m_Path);
            base.Finish(request);
        }
        public override void Dispose() { m_Stream?.Dispose(); m_Stream = null; }
    }

    public sealed class DownloadHandlerTexture : DownloadHandler
    {
        readonly MemoryStream m_Buffer = new MemoryStream();
        Texture2D m_Texture;
        public DownloadHandlerTexture() { }
        /// <summary>
        /// The readable flag is ignored in this stub, while in Unity it decides whether the
        /// texture's pixel data stays readable from script.
        /// </summary>
        public DownloadHandlerTexture(bool readable) { }
        protected override bool ReceiveData(byte[] data, int dataLength) { m_Buffer.Write(data, 0, dataLength); return true; }
        protected override byte[] GetData() => m_Buffer.ToArray();
        /// <summary>A texture object for the downloaded image (its pixels are not decoded here).</summary>
        public Texture2D texture => m_Texture ?? (m_Texture = new Texture2D(2, 2));
        public static Texture2D GetContent(UnityWebRequest www) => GetCheckedDownloader<DownloadHandlerTexture>(www).texture;
    }

    public sealed class DownloadHandlerAssetBundle : DownloadHandler
    {
        readonly string m_Url;
        readonly Hash128? m_Hash;
        AssetBundle m_Bundle;
        bool m_Opened;
        /// <summary>
        /// The crc argument is dropped in every constructor here, so no checksum test is made,
        /// whereas Unity checks a nonzero CRC against the downloaded bundle.
        /// </summary>
        public DownloadHandlerAssetBundle(string url, uint crc) { m_Url = url; }
        public DownloadHandlerAssetBundle(string url, uint version, uint crc) { m_Url = url; m_Hash = new Hash128(0, 0, 0, version); }
        public DownloadHandlerAssetBundle(string url, Hash128 hash, uint crc) { m_Url = url; m_Hash = hash; }
        public DownloadHandlerAssetBundle(string url, CachedAssetBundle cachedBundle, uint crc) { m_Url = url; m_Hash = cachedBundle.hash; }
        public bool autoLoadAssetBundle { get; set; } = true;
        protected override bool ReceiveData(byte[] data, int dataLength) => true;
        protected override byte[] GetData() => throw new NotSupportedException("Raw data access is not supported for asset bundles");
        protected override string GetText() => throw new NotSupportedException("String access is not supported for asset bundles");
        internal override void Finish(UnityWebRequest request)
        {
            base.Finish(request);
            if (request.result == UnityWebRequest.Result.Success && m_Hash != null)
                Caching.Record(Path.GetFileName(m_Url.Split('?')[0]), m_Hash.Value);
        }
        /// <summary>The bundle, read from AssetBundle.LocalFolder by the URL's name (a blank bundle when it is not there).</summary>
        public AssetBundle assetBundle
        {
            get
            {
                if (!isDone) return null;
                if (!m_Opened) { m_Opened = true; m_Bundle = AssetBundle.Open(m_Url); }
                return m_Bundle;
            }
        }
        public static AssetBundle GetContent(UnityWebRequest www) => GetCheckedDownloader<DownloadHandlerAssetBundle>(www).assetBundle;
    }

    // --- upload handlers --------------------------------------------------------------------
    public class UploadHandler : IDisposable
    {
        internal UploadHandler() { }
        internal byte[] m_Data;
        public byte[] data => m_Data;
        public string contentType { get; set; }
        /// <summary>
        /// Always 0 in this stub, while Unity reports how much of the data has been uploaded.
        /// </summary>
        public float progress => 0f;
        public virtual void Dispose() { }
    }

    public sealed class UploadHandlerRaw : UploadHandler
    {
        public UploadHandlerRaw(byte[] data) { m_Data = data; }
    }

    public sealed class UploadHandlerFile : UploadHandler
    {
        public UploadHandlerFile(string filePath) { m_Data = File.ReadAllBytes(filePath); }
    }

    public static class UnityWebRequestTexture
    {
        public static UnityWebRequest GetTexture(string uri) => GetTexture(uri, false);
        public static UnityWebRequest GetTexture(string uri, bool nonReadable)
            => new UnityWebRequest(uri, UnityWebRequest.kHttpVerbGET, new DownloadHandlerTexture(!nonReadable), null);
        public static UnityWebRequest GetTexture(Uri uri) => GetTexture(uri.AbsoluteUri, false);
        public static UnityWebRequest GetTexture(Uri uri, bool nonReadable) => GetTexture(uri.AbsoluteUri, nonReadable);
    }

    public static class UnityWebRequestAssetBundle
    {
        static UnityWebRequest Make(string uri, DownloadHandler handler) => new UnityWebRequest(uri, UnityWebRequest.kHttpVerbGET, handler, null);
        public static UnityWebRequest GetAssetBundle(string uri) => Make(uri, new DownloadHandlerAssetBundle(uri, 0));
        public static UnityWebRequest GetAssetBundle(string uri, uint crc) => Make(uri, new DownloadHandlerAssetBundle(uri, crc));
        public static UnityWebRequest GetAssetBundle(string uri, uint version, uint crc) => Make(uri, new DownloadHandlerAssetBundle(uri, version, crc));
        public static UnityWebRequest GetAssetBundle(string uri, Hash128 hash, uint crc = 0) => Make(uri, new DownloadHandlerAssetBundle(uri, hash, crc));
        public static UnityWebRequest GetAssetBundle(string uri, CachedAssetBundle cachedAssetBundle, uint crc = 0) => Make(uri, new DownloadHandlerAssetBundle(uri, cachedAssetBundle, crc));
        public static UnityWebRequest GetAssetBundle(Uri uri) => GetAssetBundle(uri.AbsoluteUri);
        public static UnityWebRequest GetAssetBundle(Uri uri, Hash128 hash, uint crc = 0) => GetAssetBundle(uri.AbsoluteUri, hash, crc);
    }
}

namespace UnityEngine
{
    using UnityEngine.Networking;

    public class WWWForm
    {
        readonly List<(string name, byte[] data, string fileName, string mimeType)> m_Fields = new List<(string, byte[], string, string)>();
        readonly string m_Boundary = "----FormBoundary" + Guid.NewGuid().ToString("N");
        bool m_Multipart;

        public void AddField(string fieldName, string value) => AddField(fieldName, value, Encoding.UTF8);
        public void AddField(string fieldName, string value, Encoding e) => m_Fields.Add((fieldName, e.GetBytes(value ?? ""), null, null));
        public void AddField(string fieldName, int i) => AddField(fieldName, i.ToString());
        public void AddBinaryData(string fieldName, byte[] contents) => AddBinaryData(fieldName, contents, null, null);
        public void AddBinaryData(string fieldName, byte[] contents, string fileName) => AddBinaryData(fieldName, contents, fileName, null);
        public void AddBinaryData(string fieldName, byte[] contents, string fileName, string mimeType)
        {
            m_Multipart = true;
            m_Fields.Add((fieldName, contents, fileName ?? fieldName + ".dat", mimeType ?? "application/octet-stream"));
        }

        public Dictionary<string, string> headers => new Dictionary<string, string>
        {
            ["Content-Type"] = m_Multipart ? "multipart/form-data; boundary=\"" + m_Boundary + "\"" : "application/x-www-form-urlencoded"
        };

        public byte[] data
        {
            get
            {
                if (!m_Multipart)
                    return Encoding.UTF8.GetBytes(string.Join("&", m_Fields.Select(f => UnityWebRequest.EscapeURL(f.name) + "=" + UnityWebRequest.EscapeURL(Encoding.UTF8.GetString(f.data)))));
                var ms = new MemoryStream();
                void Write(string s) { var b = Encoding.UTF8.GetBytes(s); ms.Write(b, 0, b.Length); }
                foreach (var f in m_Fields)
                {
                    Write("--" + m_Boundary + "\r\n");
                    if (f.fileName == null) Write($"Content-Disposition: form-data; name=\"{f.name}\"\r\nContent-Type: text/plain; charset=\"utf-8\"\r\n\r\n");
                    else Write($"Content-Disposition: form-data; name=\"{f.name}\"; filename=\"{f.fileName}\"\r\nContent-Type: {f.mimeType}\r\n\r\n");
                    ms.Write(f.data, 0, f.data.Length);
                    Write("\r\n");
                }
                Write("--" + m_Boundary + "--\r\n");
                return ms.ToArray();
            }
        }
    }

    /// <summary>The old download API, run on UnityWebRequest.</summary>
    [Obsolete("Use UnityWebRequest")]
    public class WWW : CustomYieldInstruction, IDisposable
    {
        readonly UnityWebRequest m_Request;

        public WWW(string url) : this(url, null, null) { }
        public WWW(string url, WWWForm form) : this(url, form.data, form.headers) { }
        public WWW(string url, byte[] postData) : this(url, postData, null) { }
        public WWW(string url, byte[] postData, Dictionary<string, string> headers)
        {
            this.url = url;
            m_Request = new UnityWebRequest(url, postData == null ? UnityWebRequest.kHttpVerbGET : UnityWebRequest.kHttpVerbPOST,
                new DownloadHandlerBuffer(), postData == null ? null : new UploadHandlerRaw(postData) { contentType = "application/x-www-form-urlencoded" });
            if (headers != null) foreach (var h in headers) m_Request.SetRequestHeader(h.Key, h.Value);
            m_Request.SendWebRequest();
        }

        public string url { get; }
        public bool isDone => m_Request.isDone;
        public override bool keepWaiting => !isDone;
        public float progress => isDone ? 1f : Mathf.Max(0f, m_Request.downloadProgress);
        public float uploadProgress => m_Request.uploadProgress;
        public int bytesDownloaded => (int)m_Request.downloadedBytes;
        public string error => !isDone ? null : m_Request.error;
        public byte[] bytes => isDone ? m_Request.downloadHandler.data : new byte[0];
        public string text => isDone ? m_Request.downloadHandler.text : "";
        public Dictionary<string, string> responseHeaders => isDone ? m_Request.GetResponseHeaders() ?? new Dictionary<string, string>() : new Dictionary<string, string>();
        public AssetBundle assetBundle => isDone && error == null ? AssetBundle.Open(url) : null;
        /// <summary>
        /// A new blank 2×2 texture on every read, with nothing decoded from the download, unlike
        /// Unity, which builds the texture from the downloaded image.
        /// </summary>
        public Texture2D texture => new Texture2D(2, 2);
        public void Dispose() => m_Request.Dispose();

        public static string EscapeURL(string s) => UnityWebRequest.EscapeURL(s);
        public static string EscapeURL(string s, Encoding e) => UnityWebRequest.EscapeURL(s, e);
        public static string UnEscapeURL(string s) => UnityWebRequest.UnEscapeURL(s);
        public static string UnEscapeURL(string s, Encoding e) => UnityWebRequest.UnEscapeURL(s, e);
    }
}
