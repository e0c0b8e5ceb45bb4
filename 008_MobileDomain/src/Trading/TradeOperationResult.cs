/*
 * Command outcome; Success aliases Successful, and both equal 0.
 */
namespace Mobile.Domain.Trading;

public enum TradeOperationResult
{
    Successful, Error,
    Success = Successful
}
