/*
 * Server result carrying an optional TObject; the caller sets success, value and error
 * independently.
 */
using Mobile.Domain.Connection;
using Mobile.Domain.Connection.Promises;

namespace Mobile.Domain.CId.Storage;

public sealed class GetObjectResult<TObject> : ServerResult
{
    public GetObjectResult(bool succeed, TObject? value, Error? error) : base(succeed, error)
    {
        Value = value;
    }

    public TObject? Value { get; }
}
