/*
 * Outcome of a restart. The shared Success value carries no error, while the public constructor
 * always builds a failure that holds the given error.
 */
using Mobile.Domain.Connection;

namespace Mobile.Domain.Copy.Followers.CopyingManagement.RestartCopying;

public readonly struct RestartCopyingResult
{
    public static readonly RestartCopyingResult Success = new RestartCopyingResult(true);

    public RestartCopyingResult(Error error)
    {
        Error = error;
        Succeed = false;
    }

    private RestartCopyingResult(bool succeed)
    {
        Succeed = succeed;
        Error = null;
    }

    public bool Succeed { get; }
    public Error? Error { get; }
}
