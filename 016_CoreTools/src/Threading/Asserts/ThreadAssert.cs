using Core.Tools.Application.Instrumentation.Log;

namespace Core.Tools.Threading.Asserts;

/// <summary>
/// Reports (as a DevError) code that runs on the wrong thread. The main and UI threads are the
/// ones registered by their dispatchers; before a thread is registered, nothing is checked.
/// </summary>
public static class ThreadAssert
{
    private static readonly ILogger Logger = LoggerFactory.GetClassLogger("ThreadAssert");
    private static int _mainThreadId;
    private static int _uiThreadId;

    public static void RegisterMainThread(int managedThreadId) => Volatile.Write(ref _mainThreadId, managedThreadId);

    public static void RegisterUIThread(int managedThreadId) => Volatile.Write(ref _uiThreadId, managedThreadId);

    public static bool IsOnMainThread => IsOn(Volatile.Read(ref _mainThreadId));

    public static bool IsOnUIThread => IsOn(Volatile.Read(ref _uiThreadId));

    public static void IsMain()
    {
        if (!IsOnMainThread)
        {
            Logger.DevError($"Expected the main thread, got thread {Environment.CurrentManagedThreadId}");
        }
    }

    public static void IsUI()
    {
        if (!IsOnUIThread)
        {
            Logger.DevError($"Expected the UI thread, got thread {Environment.CurrentManagedThreadId}");
        }
    }

    public static void AlwaysThreadIs(ThreadKind threadKind)
    {
        switch (threadKind)
        {
            case ThreadKind.Main:
                IsMain();
                break;
            case ThreadKind.UI:
                IsUI();
                break;
        }
    }

    private static bool IsOn(int threadId) => threadId == 0 || threadId == Environment.CurrentManagedThreadId;
}
