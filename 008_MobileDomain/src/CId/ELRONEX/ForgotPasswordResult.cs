/*
 * Wraps a forgot-password ServerResult with an optional ErrorCode.
 */
using Mobile.Domain.Connection;
using Mobile.Domain.Connection.Promises;
using Mobile.Domain.Trading;

namespace Mobile.Domain.CId.ELRONEX;

public class ForgotPasswordResult : ServerResult
{
    public ForgotPasswordResult(ServerResult result, ErrorCode? errorCode) : base(result.Succeed, result.Error)
    {
        ErrorCode = errorCode;
    }

    private ForgotPasswordResult(Error error, ErrorCode errorCode) : base(false, error)
    {
        ErrorCode = errorCode;
    }

    public ErrorCode? ErrorCode { get; }

    /// <summary>
    /// default here is null, so Ok results carry no ErrorCode.
    /// </summary>
    public static ForgotPasswordResult Ok(ServerResult result) => new(result, default);

    /// <summary>
    /// Always unsuccessful, because the private constructor passes false to the base.
    /// </summary>
    public static ForgotPasswordResult Failure(Error error, ErrorCode errorCode) => new(error, errorCode);
}
