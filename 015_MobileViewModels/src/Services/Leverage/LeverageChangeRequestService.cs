/*
 * Runs two awaited steps in a fixed order with one cancellation token: first navigation to the
 * chat app with no parameters, then sending of the localized leverage change request text. The
 * class only holds the two injected services and keeps no state of its own.
 */
using System.Threading.Tasks;
using Core.Container;
using Core.Tools.Cancellation;
using Mobile.Domain.Chat;
using Mobile.Domain.Services.App;
using Mobile.LocalizedStrings;
using Mobile.ViewModels.Services.Navigation;

namespace Mobile.ViewModels.Services.Leverage;

/// <summary>
/// Opens the chat app and sends the broker the leverage change request as a chat message.
/// </summary>
[Export(InstanceKind.Singleton, typeof(ILeverageChangeRequestService))]
public sealed class LeverageChangeRequestService : ILeverageChangeRequestService
{
    private readonly IMultiAppNavigationService _multiAppNavigationService;
    private readonly ISendChatMessageService _sendChatMessageService;

    public LeverageChangeRequestService(IMultiAppNavigationService multiAppNavigationService, ISendChatMessageService sendChatMessageService)
    {
        _multiAppNavigationService = multiAppNavigationService;
        _sendChatMessageService = sendChatMessageService;
    }

    public async Task OpenChatAndSendChangeLeverageMessageAsync(IPublicCancellationToken cancellationToken)
    {
        // Sending starts only after this navigation task completes; if the task faults, the await
        // rethrows and SendAsync is never called.
        await _multiAppNavigationService.NavigateTo(AppKind.Chat, null, cancellationToken);
        await _sendChatMessageService.SendAsync(MobileStrings.LeverageChangeRequest, cancellationToken);
    }
}
