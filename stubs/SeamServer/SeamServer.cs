// Stand-in for the Seam game backend (HTTP plumbing and request signature check): a small HTTP server on 127.0.0.1.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Security.Cryptography;
using System.Text;
using System.Threading.Tasks;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

namespace SeamServerStub
{
    /// <summary>
    /// Answers the calls the SDK makes under http://127.0.0.1:PORT/{stage}/..., after checking the
    /// RALTERO1-HMAC-SHA256 signature of each. Routes are a table of method + path pattern -> handler
    /// (see SeamServer.Routes.cs); state lives in memory for the life of the server.
    /// </summary>
    public sealed partial class SeamServer : IDisposable
    {
        /// <summary>Error codes sent in the error body {"code": n, "message": "..."}.</summary>
        public static class ErrorCodes
        {
            public const int BadRequest = 100000;
            public const int BadSignature = 100001;
            public const int Forbidden = 100003;
            public const int NotFound = 100004;
            public const int ServerError = 100500;
            public const int UserNotFound = 200003;
            public const int NoSessionToken = 200009;
            public const int InvalidSessionToken = 200010;
        }

        private const string AuthPrefix = "RALTERO1-HMAC-SHA256 ";
        private const string DateFormat = "dd/MM/yyyy-HH.mm.ss";
        private static readonly TimeSpan MaxClockSkew = TimeSpan.FromMinutes(15);

        private readonly SeamServerSettings _settings;
        private readonly List<Route> _routes = new List<Route>();
        private readonly List<string> _log = new List<string>();
        private readonly object _lock = new object();
        private HttpListener _listener;
        private Uri _baseUri;

        public SeamServer(SeamServerSettings settings)
        {
            _settings = settings ?? throw new ArgumentNullException(nameof(settings));
            RegisterRoutes();
        }

        public SeamServerSettings Settings => _settings;

        /// <summary>One line per call answered: "METHOD /path -> status" (path after the stage, no query).</summary>
        public IReadOnlyList<string> Log
        {
            get { lock (_lock) return _log.ToList(); }
        }

        /// <summary>Starts listening on a free port and returns the base address, e.g. http://127.0.0.1:40123/.</summary>
        public Uri Start()
        {
            if (_listener != null) return _baseUri;
            for (int attempt = 0; ; attempt++)
            {
                int port = FreePort();
                var listener = new HttpListener();
                listener.Prefixes.Add($"http://127.0.0.1:{port}/");
                try
                {
                    listener.Start();
                }
                catch (HttpListenerException) when (attempt < 5)
                {
                    // The port was taken between probing and binding; try another one.
                    listener.Close();
                    continue;
                }
                _listener = listener;
                _baseUri = new Uri($"http://127.0.0.1:{port}/");
                Task.Run(AcceptLoop);
                return _baseUri;
            }
        }

        public void Dispose()
        {
            var listener = _listener;
            _listener = null;
            if (listener == null) return;
            try { listener.Stop(); } catch (ObjectDisposedException) { }
            listener.Close();
        }

        private static int FreePort()
        {
            var probe = new TcpListener(IPAddress.Loopback, 0);
            probe.Start();
            int port = ((IPEndPoint)probe.LocalEndpoint).Port;
            probe.Stop();
            return port;
        }

        private async Task AcceptLoop()
        {
            var listener = _listener;
            while (listener != null && listener.IsListening)
            {
                HttpListenerContext context;
                try
                {
                    context = await listener.GetContextAsync().ConfigureAwait(false);
                }
                catch (Exception e) when (e is HttpListenerException || e is ObjectDisposedException || e is InvalidOperationException)
                {
                    return; // stopped
                }
                _ = Task.Run(() => Serve(context));
            }
        }

        // ---- one request ----

        /// <summary>What a handler sees of a call.</summary>
        public sealed class Call
        {
            public string Method;
            /// <summary>Path after the stage, without the query, e.g. /users/update/abc.</summary>
            public string Path;
            public Dictionary<string, string> PathParams = new Dictionary<string, string>();
            public Dictionary<string, string> Query = new Dictionary<string, string>();
            public string Body;
            /// <summary>Session token from the Authorization header, null when the call was signed without one.</summary>
            public string SessionToken;
            /// <summary>The user of that session, null when there is none.</summary>
            public User User;

            public JToken Json()
            {
                if (string.IsNullOrEmpty(Body)) throw new SeamFault(400, ErrorCodes.BadRequest, "A JSON body is required");
                try { return JToken.Parse(Body); }
                catch (JsonException e) { throw new SeamFault(400, ErrorCodes.BadRequest, "Malformed JSON body: " + e.Message); }
            }
        }

        /// <summary>A status and a body (any object Json.NET can write, or null for no body).</summary>
        public sealed class Reply
        {
            public int Status;
            public object Body;
            public Reply(int status, object body) { Status = status; Body = body; }
        }

        /// <summary>Thrown by handlers (and the auth check) to answer with the SDK's error shape.</summary>
        public sealed class SeamFault : Exception
        {
            public int Status { get; }
            public int Code { get; }
            public SeamFault(int status, int code, string message) : base(message) { Status = status; Code = code; }
        }

        private sealed class Route
        {
            public string Method;
            public string[] Segments;
            public Func<Call, Reply> Handler;
        }

        /// <summary>Registers a handler; "{name}" segments match one path segment and land in Call.PathParams.</summary>
        private void Map(string method, string pattern, Func<Call, Reply> handler)
        {
            _routes.Add(new Route { Method = method, Segments = pattern.Trim('/').Split('/'), Handler = handler });
        }

        private void Serve(HttpListenerContext context)
        {
            var request = context.Request;
            string rawPath = request.RawUrl ?? "/";
            int q = rawPath.IndexOf('?');
            string query = q >= 0 ? rawPath.Substring(q + 1) : "";
            if (q >= 0) rawPath = rawPath.Substring(0, q);

            string logPath = rawPath;
            Reply reply;
            try
            {
                byte[] bodyBytes;
                using (var ms = new MemoryStream())
                {
                    request.InputStream.CopyTo(ms);
                    bodyBytes = ms.ToArray();
                }

                string stagePrefix = "/" + _settings.Stage;
                if (!rawPath.StartsWith(stagePrefix + "/", StringComparison.Ordinal))
                    throw new SeamFault(404, ErrorCodes.NotFound, $"Unknown stage in {rawPath}");
                string path = rawPath.Substring(stagePrefix.Length);
                logPath = path;

                var call = new Call
                {
                    Method = request.HttpMethod,
                    Path = path,
                    Body = bodyBytes.Length > 0 ? Encoding.UTF8.GetString(bodyBytes) : null,
                    Query = ParseQuery(query)
                };
                lock (_lock)
                {
                    CheckSignature(request, call, bodyBytes);
                    reply = Dispatch(call);
                }
            }
            catch (SeamFault fault)
            {
                reply = Error(fault.Status, fault.Code, fault.Message);
            }
            catch (Exception e)
            {
                reply = Error(500, ErrorCodes.ServerError, e.GetType().Name + ": " + e.Message);
            }

            string line = $"{request.HttpMethod} {logPath} -> {reply.Status}";
            lock (_lock) _log.Add(line);
            Console.WriteLine("[SeamServer] " + line);
            Write(context.Response, reply);
        }

        private Reply Dispatch(Call call)
        {
            string[] segments = call.Path.Trim('/').Split('/');
            foreach (var route in _routes)
            {
                if (route.Method != call.Method || route.Segments.Length != segments.Length) continue;
                var found = new Dictionary<string, string>();
                bool match = true;
                for (int i = 0; i < segments.Length && match; i++)
                {
                    string pattern = route.Segments[i];
                    if (pattern.StartsWith("{") && pattern.EndsWith("}"))
                    {
                        if (segments[i].Length == 0) match = false;
                        else found[pattern.Substring(1, pattern.Length - 2)] = Uri.UnescapeDataString(segments[i]);
                    }
                    else if (pattern != segments[i]) match = false;
                }
                if (!match) continue;
                call.PathParams = found;
                return route.Handler(call);
            }
            throw new SeamFault(404, ErrorCodes.NotFound, $"No route for {call.Method} {call.Path}");
        }

        private static void Write(HttpListenerResponse response, Reply reply)
        {
            try
            {
                response.StatusCode = reply.Status;
                byte[] bytes = reply.Body == null ? new byte[0] : Encoding.UTF8.GetBytes(JsonConvert.SerializeObject(reply.Body));
                response.ContentType = "application/json";
                response.ContentLength64 = bytes.Length;
                response.OutputStream.Write(bytes, 0, bytes.Length);
                response.OutputStream.Close();
            }
            catch (Exception e) when (e is HttpListenerException || e is ObjectDisposedException || e is IOException)
            {
                // Client went away or the server was stopped mid-answer.
            }
        }

        private static Reply Error(int status, int code, string message)
        {
            return new Reply(status, new Dictionary<string, object> { { "code", code }, { "message", message } });
        }

        private static Dictionary<string, string> ParseQuery(string query)
        {
            var result = new Dictionary<string, string>();
            foreach (var pair in query.Split(new[] { '&' }, StringSplitOptions.RemoveEmptyEntries))
            {
                int eq = pair.IndexOf('=');
                string key = Uri.UnescapeDataString((eq >= 0 ? pair.Substring(0, eq) : pair).Replace('+', ' '));
                string value = eq >= 0 ? Uri.UnescapeDataString(pair.Substring(eq + 1).Replace('+', ' ')) : "";
                result[key] = value;
            }
            return result;
        }

        // ---- signature check ----

        /// <summary>
        /// Header: "RALTERO1-HMAC-SHA256 Credentials:{appId}|appId|{date} Signature:{hex}" or
        /// "...Credentials:{appId}|session|{token}|{date} Signature:{hex}". Signed text: with a body,
        /// method \n md5hex(body) \n content type \n path \n date; without, method \n path \n date; path
        /// is the one after the stage, without the query. The signing secret depends on the SDK's mode
        /// (app, user or master), so any of the three configured secrets is accepted.
        /// </summary>
        private void CheckSignature(HttpListenerRequest request, Call call, byte[] body)
        {
            string header = request.Headers["Authorization"];
            if (string.IsNullOrEmpty(header) || !header.StartsWith(AuthPrefix, StringComparison.Ordinal))
                throw new SeamFault(401, ErrorCodes.BadSignature, "Missing or unsupported Authorization header");

            string rest = header.Substring(AuthPrefix.Length);
            int sigAt = rest.IndexOf(" Signature:", StringComparison.Ordinal);
            if (!rest.StartsWith("Credentials:", StringComparison.Ordinal) || sigAt < 0)
                throw new SeamFault(401, ErrorCodes.BadSignature, "Malformed Authorization header");
            string signature = rest.Substring(sigAt + " Signature:".Length).Trim();
            string[] parts = rest.Substring("Credentials:".Length, sigAt - "Credentials:".Length).Split('|');

            string appId, date, token = null;
            if (parts.Length == 3 && parts[1] == "appId")
            {
                appId = parts[0];
                date = parts[2];
            }
            else if (parts.Length == 4 && parts[1] == "session" && parts[2].Length > 0)
            {
                appId = parts[0];
                token = parts[2];
                date = parts[3];
            }
            else throw new SeamFault(401, ErrorCodes.BadSignature, "Malformed credentials in Authorization header");

            if (appId != _settings.AppId)
                throw new SeamFault(403, ErrorCodes.Forbidden, "Unknown app id");
            if (!DateTime.TryParseExact(date, DateFormat, CultureInfo.InvariantCulture, DateTimeStyles.None, out DateTime signedAt)
                || (DateTime.Now - signedAt).Duration() > MaxClockSkew)
                throw new SeamFault(401, ErrorCodes.BadSignature, "Request date missing or out of range");

            string rawPath = call.Path;
            var paths = new List<string> { rawPath };
            string unescaped = Uri.UnescapeDataString(rawPath);
            if (unescaped != rawPath) paths.Add(unescaped);

            var plains = new List<string>();
            foreach (string path in paths)
            {
                if (body.Length > 0)
                {
                    string md5 = Hex(MD5.HashData(body));
                    string contentType = request.ContentType ?? "";
                    plains.Add(call.Method + "\n" + md5 + "\n" + contentType + "\n" + path + "\n" + date);
                    int semi = contentType.IndexOf(';');
                    if (semi >= 0)
                        plains.Add(call.Method + "\n" + md5 + "\n" + contentType.Substring(0, semi).Trim() + "\n" + path + "\n" + date);
                }
                else
                {
                    plains.Add(call.Method + "\n" + path + "\n" + date);
                }
            }

            byte[] given = Encoding.ASCII.GetBytes(signature.ToLowerInvariant());
            bool valid = false;
            foreach (string secret in new[] { _settings.AppSecret, _settings.UserSecret, _settings.MasterSecret })
            {
                if (string.IsNullOrEmpty(secret)) continue;
                using (var hmac = new HMACSHA256(Encoding.UTF8.GetBytes(secret)))
                {
                    foreach (string plain in plains)
                    {
                        byte[] expected = Encoding.ASCII.GetBytes(Hex(hmac.ComputeHash(Encoding.UTF8.GetBytes(plain))));
                        if (CryptographicOperations.FixedTimeEquals(expected, given)) valid = true;
                    }
                }
            }
            if (!valid)
                throw new SeamFault(401, ErrorCodes.BadSignature, "Signature does not match");

            if (token != null)
            {
                if (!_sessions.TryGetValue(token, out User user))
                    throw new SeamFault(401, ErrorCodes.InvalidSessionToken, "Invalid session token");
                call.SessionToken = token;
                call.User = user;
            }
        }

        private static string Hex(byte[] bytes)
        {
            var sb = new StringBuilder(bytes.Length * 2);
            foreach (byte b in bytes) sb.Append(b.ToString("x2"));
            return sb.ToString();
        }
    }
}
