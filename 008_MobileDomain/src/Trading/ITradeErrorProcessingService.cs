/*
 * Receives trade error codes as strings for reporting.
 */
namespace Mobile.Domain.Trading;

public interface ITradeErrorProcessingService
{
    void Report(string errorCode);
}
