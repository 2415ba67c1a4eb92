using System.Diagnostics;
using System.Net;
using System.Net.Http.Headers;
using System.Net.Sockets;
using System.Text;
using System.Text.RegularExpressions;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

namespace Tests.Jobs.Harness;

/// <summary>
/// The API stand-in (stubs/ApiServer) run as a child process from its built dll on a free https
/// port of 127.0.0.1 chosen at start, with fresh data each start; its console (text messages,
/// e-mails) is kept in <see cref="Output"/>. Killed with its children on Dispose.
/// </summary>
public sealed class ApiStandIn : IDisposable
{
    private static readonly TimeSpan StartTimeout = TimeSpan.FromSeconds(60);

    private readonly Process _process;
    private readonly StringBuilder _output = new();
    private readonly HttpClient _http;

    private ApiStandIn(Process process, int port)
    {
        _process = process;
        Address = new Uri($"https://127.0.0.1:{port}/");
        // The stand-in's certificate is self-signed and made at its start; it is on this machine.
        _http = new HttpClient(new HttpClientHandler { ServerCertificateCustomValidationCallback = (_, _, _, _) => true })
        {
            BaseAddress = new Uri(Address, "api/v3/")
        };
        process.OutputDataReceived += (_, e) => Append(e.Data);
        process.ErrorDataReceived += (_, e) => Append(e.Data);
        process.BeginOutputReadLine();
        process.BeginErrorReadLine();
    }

    public Uri Address { get; }

    /// <summary>The address the brand app is given (SOLBELIO_API_URL): the app appends v3/....</summary>
    public string AppUrl => new Uri(Address, "api/").ToString();

    /// <summary>All the stand-in has printed so far (requests, text messages, e-mails).</summary>
    public string Output
    {
        get { lock (_output) return _output.ToString(); }
    }

    /// <summary>
    /// Starts the stand-in; seedChanges (JSON, optional) is laid over its seed for this run, arguments are added to its
    /// command line (e.g. --seed with a test's own data file).
    /// </summary>
    public static async Task<ApiStandIn> StartAsync(string? seedChanges = null, params string[] arguments)
    {
        for (var attempt = 1; ; attempt++)
        {
            var port = FreePort();
            var info = StartInfo(port, arguments);
            if (seedChanges is not null)
            {
                info.ArgumentList.Add("--seed-changes");
                info.ArgumentList.Add(seedChanges);
            }

            var process = Process.Start(info)!;
            var server = new ApiStandIn(process, port);
            ProcessExit += server.Dispose;
            if (await server.WaitReadyAsync())
            {
                return server;
            }

            var output = server.Output;
            server.Dispose();
            // Another program may have taken the port between choosing and binding it.
            if (attempt == 3)
            {
                throw new InvalidOperationException($"the API stand-in did not start:\n{output}");
            }
        }
    }

    /// <summary>Calls the stand-in's API (path under api/v3/, or a whole address); answers the status and the body (JSON, or text).</summary>
    public async Task<(HttpStatusCode Status, JToken? Body)> CallAsync(HttpMethod method, string path, object? body = null, string? accessToken = null)
    {
        using var request = new HttpRequestMessage(method, path);
        if (body is not null)
        {
            request.Content = new StringContent(JsonConvert.SerializeObject(body), Encoding.UTF8, "application/json");
        }

        if (accessToken is not null)
        {
            request.Headers.Authorization = new AuthenticationHeaderValue("Bearer", accessToken);
        }

        using var response = await _http.SendAsync(request);
        var text = await response.Content.ReadAsStringAsync();
        return (response.StatusCode, text.Length == 0 ? null : response.Content.Headers.ContentType?.MediaType == "application/json" ? JToken.Parse(text) : new JValue(text));
    }

    /// <summary>
    /// Signs a member up as a finished sign-up leaves them (terms and privacy accepted, mobile number
    /// and, unless told otherwise, e-mail address verified: the app logs in only verified members);
    /// answers the member's access token. For jobs that need a member but are not the sign-up itself.
    /// </summary>
    public async Task<string> SignUpAsync(string email, string mobile, string password, string firstName, string lastName, bool emailConfirmed = true)
    {
        var (status, body) = await CallAsync(HttpMethod.Post, "auth/member/signup", new
        {
            Email = email,
            MobilePhone = mobile,
            MobilePhoneCountryId = 1,
            IsMobileValidated = true,
            IsEmailValidated = emailConfirmed,
            Password = password,
            MemberName = firstName,
            MemberSurname = lastName,
            IsTermsAndConditionsAccepted = true,
            IsPrivacyPolicyAccepted = true
        });
        Assert.True(status == HttpStatusCode.Created, $"sign-up of {mobile}: {(int)status} {body}");
        return (string)body!["AccessToken"]!;
    }

    /// <summary>Logs a member in through the API; null when the stand-in refuses the login.</summary>
    public async Task<string?> LogInAsync(string login, string password)
    {
        var (status, body) = await CallAsync(HttpMethod.Post, "auth/member/login", new { Login = login, Password = password });
        return status == HttpStatusCode.Created ? (string?)body?["AccessToken"] : null;
    }

    /// <summary>Waits until the stand-in has printed a line matching the pattern; answers the match.</summary>
    public async Task<Match> WaitForOutputAsync(string pattern, TimeSpan? timeout = null)
    {
        var end = DateTime.UtcNow + (timeout ?? TimeSpan.FromSeconds(20));
        while (true)
        {
            var match = Regex.Match(Output, pattern);
            if (match.Success)
            {
                return match;
            }

            if (DateTime.UtcNow > end)
            {
                throw new TimeoutException($"the API stand-in printed nothing matching {pattern}:\n{Output}");
            }

            await Task.Delay(100);
        }
    }

    public void Dispose()
    {
        ProcessExit -= Dispose;
        try
        {
            if (!_process.HasExited)
            {
                _process.Kill(entireProcessTree: true);
                _process.WaitForExit(10000);
            }
        }
        catch (InvalidOperationException)
        {
            // Already gone.
        }

        _process.Dispose();
        _http.Dispose();
    }

    private void Append(string? line)
    {
        if (line is not null)
        {
            lock (_output) _output.AppendLine(line);
        }
    }

    private async Task<bool> WaitReadyAsync()
    {
        var end = DateTime.UtcNow + StartTimeout;
        while (DateTime.UtcNow < end && !_process.HasExited)
        {
            try
            {
                if ((await CallAsync(HttpMethod.Get, "loyaltyApp")).Status == HttpStatusCode.OK)
                {
                    return true;
                }
            }
            catch (HttpRequestException)
            {
                // Not listening yet.
            }

            await Task.Delay(100);
        }

        return false;
    }

    private static int FreePort()
    {
        using var listener = new TcpListener(IPAddress.Loopback, 0);
        listener.Start();
        return ((IPEndPoint)listener.LocalEndpoint).Port;
    }

    /// <summary>
    /// The stand-in's dll as the solution builds it: the tests' own output folder is
    /// tests/bin/&lt;Configuration&gt;/&lt;framework&gt;/, the stand-in's is the same under stubs/ApiServer.
    /// </summary>
    private static ProcessStartInfo StartInfo(int port, string[] arguments)
    {
        var output = new DirectoryInfo(AppContext.BaseDirectory.TrimEnd(Path.DirectorySeparatorChar));
        var root = output;
        while (root is not null && !File.Exists(Path.Combine(root.FullName, "SolbeLio.slnx")))
        {
            root = root.Parent;
        }

        var dll = Path.Combine(root?.FullName ?? throw new DirectoryNotFoundException("no SolbeLio.slnx above " + output),
            "stubs", "ApiServer", "bin", output.Parent!.Name, output.Name, "ApiServer.dll");
        var info = new ProcessStartInfo(Environment.GetEnvironmentVariable("DOTNET_HOST_PATH") ?? "dotnet")
        {
            WorkingDirectory = Path.GetDirectoryName(dll)!,
            RedirectStandardOutput = true,
            RedirectStandardError = true,
            UseShellExecute = false
        };
        info.ArgumentList.Add("exec");
        info.ArgumentList.Add(dll);
        info.ArgumentList.Add("--urls");
        info.ArgumentList.Add($"https://127.0.0.1:{port}");
        foreach (var argument in arguments)
        {
            info.ArgumentList.Add(argument);
        }

        info.Environment.Remove("ASPNETCORE_URLS");
        return info;
    }

    /// <summary>Stand-ins still running when the test run ends are stopped with it.</summary>
    private static event Action? ProcessExit;

    static ApiStandIn() => AppDomain.CurrentDomain.ProcessExit += (_, _) => ProcessExit?.Invoke();
}
