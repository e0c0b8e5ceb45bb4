/*
 * Chooses notifying or silent execution, mirroring the two execute methods of
 * ITradingCommandService.
 */
namespace Mobile.Domain.Trading.Parameters
{
    public enum TradeCommandExecutionMode
    {
        WithNotification, Silent
    }
}
