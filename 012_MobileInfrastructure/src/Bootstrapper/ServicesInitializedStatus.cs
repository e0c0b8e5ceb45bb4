/*
 * Process-wide singleton whose InitializedMainThreadTask completes once MarkAsInitialized runs.
 * Because the completion source is static and SetResult succeeds only once, a second
 * MarkAsInitialized call throws.
 */
using System.Threading.Tasks;
using Core.Tools.Application.InitializeStatus;

namespace Mobile.Infrastructure.Bootstrapper;

public class ServicesInitializedStatus : IInitializedStatusProvider

{
    public static readonly ServicesInitializedStatus Instance = new();
    private static readonly TaskCompletionSource<object?> _taskCompletionSource = new();
    private ServicesInitializedStatus()
    {
    }

    public Task InitializedMainThreadTask => _taskCompletionSource.Task;

    public static void MarkAsInitialized()
    {
        _taskCompletionSource.SetResult(null);
    }
}
