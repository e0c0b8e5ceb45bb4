using Core.Tools.Application.Instrumentation.Log;

namespace Core.Tools.Application.Instrumentation;

/// <summary>
/// The switch of the in-app test tools (set at start from the build configuration), and checks that
/// only matter while they are on.
/// </summary>
public static class TestTools
{
    private static readonly ILogger Logger = LoggerFactory.GetClassLogger("TestTools");

    public static bool AreEnabled { get; set; }

    /// <summary>
    /// A false condition is a DevError; with the test tools on it also throws, so the bug is seen at once.
    /// </summary>
    public static void Assert(bool condition, string message)
    {
        if (condition)
        {
            return;
        }

        Logger.DevError(message);
        if (AreEnabled)
        {
            throw new InvalidOperationException(message);
        }
    }
}
