/*
 * Wraps a CancellationTokenSource with a Canceled event that fires at most once. TryCancel and
 * Dispose share one lock, so the canceled and disposed flags and the handler list change together.
 */
using SystemCancellationToken = global::System.Threading.CancellationToken;

namespace Core.Tools.Cancellation;

/// <summary>
/// Owns a CancellationTokenSource. Cancel raises Canceled once; after Dispose the token keeps its
/// state and further cancels are ignored.
/// </summary>
public sealed class PrivateCancellationToken : IPrivateCancellationToken
{
    private readonly CancellationTokenSource _source = new();
    private readonly object _sync = new();
    private Action _canceled;
    private bool _isCanceled;
    private bool _isDisposed;

    public PrivateCancellationToken()
    {
        PublicToken = new PublicCancellationToken(this);
        SystemThreadingToken = _source.Token;
    }

    public IPublicCancellationToken PublicToken { get; }

    public bool IsCanceled
    {
        get
        {
            lock (_sync)
            {
                return _isCanceled;
            }
        }
    }

    public SystemCancellationToken SystemThreadingToken { get; }

    public event Action Canceled
    {
        add
        {
            lock (_sync)
            {
                _canceled += value;
            }
        }
        remove
        {
            lock (_sync)
            {
                _canceled -= value;
            }
        }
    }

    public void Cancel()
    {
        TryCancel();
    }

    public bool TryCancel()
    {
        Action handlers;
        lock (_sync)
        {
            // Repeat cancels, and cancels after Dispose, return false, so the handlers run at most
            // once.
            if (_isCanceled || _isDisposed)
            {
                return false;
            }

            _isCanceled = true;
            // The handlers are copied under the lock and invoked after it is released, so other
            // threads are not blocked while they run. Handlers added after this point are not
            // called.
            handlers = _canceled;
        }

        // The system token is canceled before the handlers run.
        _source.Cancel();
        handlers?.Invoke();
        return true;
    }

    public void Dispose()
    {
        lock (_sync)
        {
            if (_isDisposed)
            {
                return;
            }

            _isDisposed = true;
            // Dropping the handlers releases the subscribers. The system token captured earlier
            // and IsCanceled keep their values.
            _canceled = null;
        }

        _source.Dispose();
    }
}
