/*
 * Result of a Task-based request that makes callers read Succeed before Response or Error. The
 * constructor and every getter call ThreadAssert.IsMain, so the object is used on the main thread.
 */
using Core.Tools.Threading.Asserts;

namespace Mobile.Domain.Connection.Tasks;

public class RequestResult<TResponse>
{
    private Error _error;
    private TResponse _response;
    private bool _succeed;
    /// <summary>
    /// Set by the first read of Succeed and never cleared.
    /// </summary>
    private bool _succeedWasAccessed;

    public RequestResult(bool succeed, TResponse response, Error error)
    {
        ThreadAssert.IsMain();
        _succeed = succeed;
        _response = response;
        _error = error;
    }

    public bool Succeed
    {
        get
        {
            ThreadAssert.IsMain();

            _succeedWasAccessed = true;
            return _succeed;
        }

        private set => _succeed = value;
    }

    public TResponse Response
    {
        get
        {
            ThrowExceptionIfNeeded(nameof(Response));
            return _response;
        }

        private set => _response = value;
    }

    public Error Error
    {
        get
        {
            ThrowExceptionIfNeeded(nameof(Error));
            return _error;
        }

        private set => _error = value;
    }

    /// <summary>
    /// Throws InvalidOperationException if Succeed has not been read yet, for example when Response
    /// is read first on a new result.
    /// </summary>
    private void ThrowExceptionIfNeeded(string propertyName)
    {
        ThreadAssert.IsMain();

        if (!_succeedWasAccessed)
        {
            throw new InvalidOperationException($"Cannot access {propertyName} property before check for {nameof(Succeed)}");
        }
    }
}
