using System.Diagnostics;

namespace Mobile.Droid.Tests;

public class HostStartTests
{
    /// <summary>
    /// The host (stubs/Host) in a process of its own, as Android starts the app: DroidApplication.OnCreate, MainActivity's
    /// PerformCreate/PerformStart/PerformResume and the main looper, until the sign-in screen's log-in button shows in
    /// the activity's view tree. The host runs from its own output folder (built beside this project's, by the project
    /// reference), whose assemblies are the app's alone.
    /// </summary>
    [Fact]
    public async Task The_host_runs_the_application_class_and_main_activity_to_the_sign_in_screen()
    {
        var dataDirectory = Directory.CreateTempSubdirectory("host-start").FullName;
        var start = new ProcessStartInfo("dotnet", ["Host.dll", "--until", "LoginButton", "--exit-after", "60"])
        {
            WorkingDirectory = AppContext.BaseDirectory.Replace(Path.Combine("tests", "Mobile.Droid.Tests"), Path.Combine("stubs", "Host")),
            RedirectStandardOutput = true,
            RedirectStandardError = true,
        };
        start.Environment["ANDROID_DATA_DIR"] = dataDirectory;
        using var host = Process.Start(start)!;
        var output = host.StandardOutput.ReadToEndAsync();
        var errors = host.StandardError.ReadToEndAsync();
        try
        {
            await host.WaitForExitAsync(new CancellationTokenSource(TimeSpan.FromSeconds(90)).Token);
        }
        finally
        {
            host.Kill(true);
            Directory.Delete(dataDirectory, true);
        }

        var screens = await output;
        Assert.True(host.ExitCode == 0, screens + await errors);
        var lastScreen = screens[screens.LastIndexOf("screen:", StringComparison.Ordinal)..];
        Assert.Contains("FrameLayout #NavigationContainer", lastScreen);
        Assert.Contains("TextInputLayout #EmailOrMiriNexIdTextInputLayout", lastScreen);
        Assert.Contains("Button #LoginButton", lastScreen);
    }
}
