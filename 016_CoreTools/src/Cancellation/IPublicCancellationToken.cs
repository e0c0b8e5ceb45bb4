namespace Core.Tools.Cancellation;

/// <summary>
/// The side of a cancellation that can only be observed: handed to the work that must stop.
/// </summary>
public interface IPublicCancellationToken
{
    bool IsCanceled { get; }

    global::System.Threading.CancellationToken SystemThreadingToken { get; }

    /// <summary>
    /// Raised once, when the owner cancels.
    /// </summary>
    event Action Canceled;
}
