using System.Threading.Tasks;
using Core.Tools.Cancellation;

namespace Mobile.ViewModels.Services.Leverage;

/// <summary>
/// Asks the broker for another leverage by opening the chat with a prepared message.
/// </summary>
public interface ILeverageChangeRequestService
{
    Task OpenChatAndSendChangeLeverageMessageAsync(IPublicCancellationToken cancellationToken);
}
