namespace Core.Tools.Cancellation;

public static class PublicCancellationTokenExtensions
{
    /// <summary>
    /// Runs the callback once when the token is cancelled, at once if it already is. Disposing the
    /// result unregisters a callback that has not run yet.
    /// </summary>
    public static IDisposable Register(this IPublicCancellationToken token, Action callback)
    {
        ArgumentNullException.ThrowIfNull(callback);

        var called = 0;
        void OnCanceled()
        {
            if (Interlocked.Exchange(ref called, 1) == 0)
            {
                token.Canceled -= OnCanceled;
                callback();
            }
        }

        token.Canceled += OnCanceled;
        if (token.IsCanceled)
        {
            OnCanceled();
        }

        return new Disposables.RelayDisposable(() => token.Canceled -= OnCanceled);
    }
}
