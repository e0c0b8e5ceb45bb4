/*
 * Produces caption text and message text for an ITradeCommand through two separate calls.
 */
using Mobile.Domain.Trading.Commands;

namespace Mobile.ViewModels.Notifications.PopupNotifications.Notifications.Trading.Formatting
{
    public interface ITradeCommandFormattingService
    {
        string GetCaption(ITradeCommand tradeCommand);
        string GetMessage(ITradeCommand tradeCommand);
    }
}
