using System.Collections.Concurrent;
using System.Net;
using System.Net.Security;
using System.Net.Sockets;
using System.Security.Cryptography;
using System.Security.Cryptography.X509Certificates;
using System.Text;

namespace Tests.ApiService.Core;

/// <summary>
/// A small HTTPS server on 127.0.0.1 for the API tests (the app always calls its API over https):
/// a self-signed certificate made at start, one HTTP/1.1 request per connection, each answered by
/// the test's handler and kept in Requests.
/// </summary>
public sealed class LocalHttpsServer : IDisposable
{
    /// <summary>
    /// Path is the raw request target, including any query string, e.g.
    /// "/api/v3/onlineOrders/1010/cancel?sendNotification=True". Header names are looked up
    /// ignoring case, because ServeAsync builds the dictionary with OrdinalIgnoreCase.
    /// </summary>
    public sealed record Request(string Method, string Path, IReadOnlyDictionary<string, string> Headers, string Body)
    {
        public string? Header(string name) => Headers.TryGetValue(name, out var value) ? value : null;
    }

    /// <summary>
    /// Port 0 lets the system pick a free port; ApiUrl reads the real port back from LocalEndpoint
    /// once Start has run.
    /// </summary>
    private readonly TcpListener _listener = new(IPAddress.Loopback, 0);
    private readonly Func<Request, (int Status, string Body)> _handler;

    public X509Certificate2 Certificate { get; }
    public ConcurrentQueue<Request> Requests { get; } = new();
    /// <summary>
    /// The URL ends in /api/, so relative path segments appended by callers land under /api.
    /// </summary>
    public string ApiUrl => $"https://127.0.0.1:{((IPEndPoint)_listener.LocalEndpoint).Port}/api/";

    public LocalHttpsServer(Func<Request, (int Status, string Body)> handler)
    {
        _handler = handler;
        using var key = RSA.Create(2048);
        var request = new CertificateRequest("CN=127.0.0.1", key, HashAlgorithmName.SHA256, RSASignaturePadding.Pkcs1);
        var names = new SubjectAlternativeNameBuilder();
        names.AddIpAddress(IPAddress.Loopback);
        request.CertificateExtensions.Add(names.Build());
        using var certificate = request.CreateSelfSigned(DateTimeOffset.Now.AddDays(-1), DateTimeOffset.Now.AddDays(1));
        // Exporting to PFX and loading it again gives a certificate with its private key attached,
        // independent of the key and certificate disposed at the end of the constructor.
        Certificate = X509CertificateLoader.LoadPkcs12(certificate.Export(X509ContentType.Pfx), null);
        _listener.Start();
        // The task is discarded on purpose; the loop runs until the listener is stopped.
        _ = AcceptAsync();
    }

    /// <summary>
    /// Compares exact paths, so a request with a query string counts only when the query is
    /// included in path.
    /// </summary>
    public int Count(string path) => Requests.Count(request => request.Path == path);

    private async Task AcceptAsync()
    {
        while (true)
        {
            TcpClient client;
            try { client = await _listener.AcceptTcpClientAsync(); }
            catch (Exception) { return; }
            // The task is not awaited, so connections are served concurrently. A failure in one
            // connection stays in its own task and does not stop the loop.
            _ = ServeAsync(client);
        }
    }

    private async Task ServeAsync(TcpClient client)
    {
        using (client)
        await using (var stream = new SslStream(client.GetStream()))
        {
            // The TLS handshake with the server certificate completes before any request bytes are
            // read.
            await stream.AuthenticateAsServerAsync(Certificate);
            var head = new StringBuilder();
            var one = new byte[1];
            // Reading one byte at a time stops right after the blank line, so the body stays in
            // the stream. Each byte is cast to a char, so the head is read as single-byte text. If
            // the stream ends first, the loop stops with whatever was read.
            while (!head.ToString().EndsWith("\r\n\r\n") && await stream.ReadAsync(one) == 1)
                head.Append((char)one[0]);

            // RemoveEmptyEntries drops the trailing blank lines. For example, lines[0] "GET
            // /api/sample HTTP/1.1" gives Method "GET" and Path "/api/sample".
            var lines = head.ToString().Split("\r\n", StringSplitOptions.RemoveEmptyEntries);
            var start = lines[0].Split(' ');
            var headers = lines.Skip(1).Select(line => line.Split(':', 2))
                .ToDictionary(parts => parts[0].Trim(), parts => parts[1].Trim(), StringComparer.OrdinalIgnoreCase);
            // Without Content-Length the buffer is empty, and ReadExactlyAsync returns at once.
            var body = new byte[headers.TryGetValue("Content-Length", out var length) ? int.Parse(length) : 0];
            await stream.ReadExactlyAsync(body);

            var request = new Request(start[0], start[1], headers, Encoding.UTF8.GetString(body));
            // Enqueued before the handler runs, so the request is recorded even if the handler
            // throws.
            Requests.Enqueue(request);
            var (status, answer) = _handler(request);
            var bytes = Encoding.UTF8.GetBytes(answer);
            // The reason phrase is always "Status". Content-Length is the UTF-8 byte count, which
            // can exceed the character count. Connection: close matches the
            // one-request-per-connection model.
            var response = $"HTTP/1.1 {status} Status\r\nContent-Type: application/json\r\nContent-Length: {bytes.Length}\r\nConnection: close\r\n\r\n";
            await stream.WriteAsync(Encoding.ASCII.GetBytes(response).Concat(bytes).ToArray());
        }
    }

    public void Dispose()
    {
        _listener.Stop();
        Certificate.Dispose();
    }
}
