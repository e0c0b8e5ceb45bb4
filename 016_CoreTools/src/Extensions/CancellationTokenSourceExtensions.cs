namespace Core.Tools.Extensions;

public static class CancellationTokenSourceExtensions
{
    /// <summary>
    /// Cancels and disposes the source; a source already disposed is left as it is.
    /// </summary>
    public static void CancelAndDispose(this CancellationTokenSource source)
    {
        if (source == null)
        {
            return;
        }

        try
        {
            source.Cancel();
        }
        catch (ObjectDisposedException)
        {
            return;
        }

        source.Dispose();
    }
}
