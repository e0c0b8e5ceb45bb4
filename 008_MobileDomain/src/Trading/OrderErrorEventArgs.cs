/*
 * Carries why a trade command failed: a required error type plus an optional code and message,
 * which are null when not given. It is passed with a command's Error event.
 */
namespace Mobile.Domain.Trading
{
    public class OrderErrorEventArgs
    {
        public OrderErrorEventArgs(
            TradeCommandOrderErrorType orderErrorType,
            ErrorCode? errorCode = null, string? errorMessage = null)
        {
            ErrorMessage = errorMessage;
            OrderErrorType = orderErrorType;
            ErrorCode = errorCode;
        }

        public TradeCommandOrderErrorType OrderErrorType { get; }

        public ErrorCode? ErrorCode { get; }

        public string? ErrorMessage { get; }
    }
}
