/*
 * Exposes only the observing side of a PrivateCancellationToken. It forwards the state, the system
 * token and Canceled subscriptions to its owner and has no way to cancel.
 */
using SystemCancellationToken = global::System.Threading.CancellationToken;

namespace Core.Tools.Cancellation;

/// <summary>
/// Read-only view of a PrivateCancellationToken. None never cancels.
/// </summary>
public sealed class PublicCancellationToken : IPublicCancellationToken
{
    public static readonly IPublicCancellationToken None = new PublicCancellationToken(null);

    private readonly PrivateCancellationToken _owner;

    /// <summary>
    /// The constructor is internal, so views come only from PrivateCancellationToken or from None.
    /// </summary>
    internal PublicCancellationToken(PrivateCancellationToken owner)
    {
        _owner = owner;
    }

    public bool IsCanceled => _owner != null && _owner.IsCanceled;

    /// <summary>
    /// With no owner this is CancellationToken.None, which is never canceled.
    /// </summary>
    public SystemCancellationToken SystemThreadingToken => _owner?.SystemThreadingToken ?? SystemCancellationToken.None;

    public event Action Canceled
    {
        add
        {
            // Subscriptions to None are silently dropped.
            if (_owner != null)
            {
                _owner.Canceled += value;
            }
        }
        remove
        {
            if (_owner != null)
            {
                _owner.Canceled -= value;
            }
        }
    }

    public override string ToString() => _owner == null ? "None" : $"IsCanceled={IsCanceled}";
}
