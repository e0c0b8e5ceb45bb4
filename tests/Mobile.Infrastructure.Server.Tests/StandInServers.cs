using System.Diagnostics;
using System.Security.Cryptography.X509Certificates;

namespace Mobile.Infrastructure.Server.Tests;

/// <summary>
/// Starts the server stand-ins (stubs/Servers) inside the network namespace that stubs/Servers/netns.sh makes
/// (.ci/run runs it), so that they are a separate test host and not this device. The namespace-side address is read from
/// the namespace; the stand-ins announce it in their proxy lists. Their certificate is made by the stand-ins at start and
/// trusted for the run (the current user's root store) until the fixture is disposed.
/// </summary>
public sealed class StandInServers : IDisposable
{
    public const string Namespace = "mobile-standins";
    public const string NamespaceInterface = "mobile-ns";
    public const string UserLogin = "tester@example.com";
    public const string UserPassword = "made-up-pass-7";
    private const int PlistPort = 8443;

    private readonly Process _process;
    private readonly FileStream _runLock;
    private readonly X509Certificate2 _certificate;
    private readonly string _directory;

    public StandInServers()
    {
        if (MissingReason != null)
        {
            return;
        }

        // One stand-in run at a time on this machine: the test projects that start them may run in parallel.
        _runLock = TakeRunLock();
        Address = NamespaceAddress() ?? throw new InvalidOperationException($"Namespace {Namespace} has no IPv4 address on {NamespaceInterface}");
        _directory = Directory.CreateTempSubdirectory("standins-").FullName;
        var certificatePath = Path.Combine(_directory, "servers-cert.pem");
        var start = new ProcessStartInfo("ip")
        {
            RedirectStandardOutput = true,
            RedirectStandardError = true,
            ArgumentList =
            {
                "netns", "exec", Namespace, "dotnet", ServerAssembly(),
                "--listen", $"{Address}:5034", "--plist-listen", $"{Address}:{PlistPort}", "--public-host", Address,
                "--cert-out", certificatePath, "--user", $"{UserLogin}:{UserPassword}", "--heartbeat-s", "60",
            },
        };
        _process = Process.Start(start)!;
        var ready = new TaskCompletionSource(TaskCreationOptions.RunContinuationsAsynchronously);
        _process.OutputDataReceived += (_, e) =>
        {
            if (e.Data == null) return;
            Output.Add(e.Data);
            if (e.Data.StartsWith("Certificate (PEM)", StringComparison.Ordinal)) ready.TrySetResult();
        };
        _process.ErrorDataReceived += (_, e) => { if (e.Data != null) Output.Add(e.Data); };
        _process.EnableRaisingEvents = true;
        _process.Exited += (_, _) => ready.TrySetException(new InvalidOperationException("The stand-ins exited: " + string.Join("\n", Output)));
        _process.BeginOutputReadLine();
        _process.BeginErrorReadLine();
        ready.Task.Wait(TimeSpan.FromSeconds(60));
        if (!ready.Task.IsCompletedSuccessfully)
        {
            Dispose();
            throw new InvalidOperationException("The stand-ins did not start: " + string.Join("\n", Output), ready.Task.Exception);
        }

        _certificate = X509CertificateLoader.LoadCertificateFromFile(certificatePath);
        using var store = new X509Store(StoreName.Root, StoreLocation.CurrentUser);
        store.Open(OpenFlags.ReadWrite);
        store.Add(_certificate);
    }

    /// <summary>Null when the namespace exists; otherwise why the tests that need it are skipped.</summary>
    public static string MissingReason { get; } = File.Exists($"/var/run/netns/{Namespace}")
        ? null
        : $"Network namespace {Namespace} is missing: run stubs/Servers/netns.sh as root (.ci/run does) to give the server stand-ins a test host of their own";

    public string Address { get; }

    public string ServerPlistUrl => $"https://{Address}:{PlistPort}/cs/broker/plist";

    public string CidPlistUrl => $"https://{Address}:{PlistPort}/cid/broker/plist";

    public List<string> Output { get; } = [];

    public void Dispose()
    {
        if (_certificate != null)
        {
            using var store = new X509Store(StoreName.Root, StoreLocation.CurrentUser);
            store.Open(OpenFlags.ReadWrite);
            store.Remove(_certificate);
        }

        if (_process is { HasExited: false })
        {
            _process.Kill(entireProcessTree: true);
            _process.WaitForExit(10_000);
        }

        _process?.Dispose();
        _runLock?.Dispose();
        if (_directory != null)
        {
            Directory.Delete(_directory, recursive: true);
        }
    }

    private static FileStream TakeRunLock()
    {
        var path = Path.Combine(Path.GetTempPath(), $"{Namespace}.lock");
        for (var until = DateTime.UtcNow.AddMinutes(10); ; Thread.Sleep(500))
        {
            try
            {
                return new FileStream(path, FileMode.OpenOrCreate, FileAccess.ReadWrite, FileShare.None);
            }
            catch (IOException) when (DateTime.UtcNow < until)
            {
            }
        }
    }

    private static string NamespaceAddress()
    {
        var start = new ProcessStartInfo("ip") { RedirectStandardOutput = true, ArgumentList = { "-n", Namespace, "-4", "-o", "addr", "show", "dev", NamespaceInterface } };
        using var process = Process.Start(start)!;
        var output = process.StandardOutput.ReadToEnd();
        process.WaitForExit();
        var words = output.Split(' ', StringSplitOptions.RemoveEmptyEntries);
        var inet = Array.IndexOf(words, "inet");
        return inet >= 0 && inet + 1 < words.Length ? words[inet + 1].Split('/')[0] : null;
    }

    /// <summary>
    /// The stand-ins' assembly, built with this test project: beside this project's output when the build uses an
    /// artifacts path, else in stubs/Servers/bin.
    /// </summary>
    private static string ServerAssembly()
    {
        var baseDirectory = AppContext.BaseDirectory;
        var besideThis = baseDirectory.Replace($"{Path.DirectorySeparatorChar}Mobile.Infrastructure.Server.Tests{Path.DirectorySeparatorChar}", $"{Path.DirectorySeparatorChar}Servers{Path.DirectorySeparatorChar}");
        if (File.Exists(Path.Combine(besideThis, "Servers.dll"))) return Path.Combine(besideThis, "Servers.dll");
        var directory = new DirectoryInfo(baseDirectory);
        while (directory != null && !File.Exists(Path.Combine(directory.FullName, "Mobile.slnx"))) directory = directory.Parent;
        var binIndex = baseDirectory.LastIndexOf($"{Path.DirectorySeparatorChar}bin{Path.DirectorySeparatorChar}", StringComparison.Ordinal);
        if (directory != null && binIndex >= 0)
        {
            var candidate = Path.Combine(directory.FullName, "stubs", "Servers", "bin", baseDirectory[(binIndex + 5)..], "Servers.dll");
            if (File.Exists(candidate)) return candidate;
        }

        throw new FileNotFoundException("Servers.dll (stubs/Servers) is not built beside " + baseDirectory);
    }
}

/// <summary>A fact that is skipped, with the reason, when the stand-ins' network namespace is missing.</summary>
public sealed class StandInsFactAttribute : FactAttribute
{
    public StandInsFactAttribute()
    {
        if (StandInServers.MissingReason != null) Skip = StandInServers.MissingReason;
    }
}
