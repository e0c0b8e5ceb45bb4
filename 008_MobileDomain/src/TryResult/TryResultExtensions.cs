/*
 * Wraps any value, null included, as a successful TryResult, either directly or inside an already
 * completed Task.
 */
using System.Threading.Tasks;

namespace Mobile.Domain.TryResult;

public static class TryResultExtensions
{
    public static TryResult<T> ToTryResult<T>(this T? value)
    {
        return new TryResult<T>(value, true);
    }

    public static Task<TryResult<T>> ToTryResultTask<T>(this T? value)
    {
        // The result is set before returning, so awaiting the task never waits.
        TaskCompletionSource<TryResult<T>> completion = new ();
        completion.SetResult(value.ToTryResult());
        return completion.Task;
    }
}
