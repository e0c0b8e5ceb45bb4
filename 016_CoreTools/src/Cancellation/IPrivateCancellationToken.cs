namespace Core.Tools.Cancellation;

/// <summary>
/// The owner's side of a cancellation: it cancels, and hands out PublicToken to the work.
/// </summary>
public interface IPrivateCancellationToken : IDisposable
{
    IPublicCancellationToken PublicToken { get; }

    bool IsCanceled { get; }

    global::System.Threading.CancellationToken SystemThreadingToken { get; }

    event Action Canceled;

    void Cancel();

    /// <summary>
    /// Cancels unless already cancelled or disposed; returns whether this call cancelled.
    /// </summary>
    bool TryCancel();
}
