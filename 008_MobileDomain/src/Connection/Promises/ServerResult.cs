/*
 * Base result of server requests, holding Succeed and an Error. The generic subclass adds a typed
 * Result.
 */
using Mobile.Domain.Promises;

using Core.Tools.Extensions;

namespace Mobile.Domain.Connection.Promises;

public class ServerResult<T> : ServerResult
    where T : class
{
    public ServerResult(Error error)
        : base(error)
    {
    }

    /// <summary>
    /// Uses the protected success constructor, so Succeed is true and Error is not set.
    /// </summary>
    public ServerResult(T result)
    {
        Result = result;
    }

    public T Result { get; }
}

public class ServerResult : PromiseResult
{
    /// <summary>
    /// Shared successful instance with no error.
    /// </summary>
    public static readonly ServerResult Success = new();

    protected ServerResult()
        : base(true)
    {
    }

    public ServerResult(Error error)
        : base(false)
    {
        Error = error;
    }

    public ServerResult(bool succeed, Error error)
        : base(succeed)
    {
        Error = error;
    }

    public Error Error { get; }

    public override string ToString()
    {
        // A failed result prints its error's text; a successful one prints "Succeed".
        if (!Succeed)
        {
            return Error.NotNull().ToString();
        }

        return nameof(Succeed);
    }
}
