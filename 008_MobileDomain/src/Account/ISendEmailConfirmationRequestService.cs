using Core.Tools.Cancellation;
using Mobile.Domain.Application.Ready;
using Mobile.Domain.Connection;

namespace Mobile.Domain.Account
{
    public interface ISendEmailConfirmationRequestService : IReadyStatusProviderExtended
    {
        Task<(bool result, Error? error)> SendEmailConfirmationRequest(IPublicCancellationToken cancellationToken);
        Task<(bool result, Error? error)> SendEmailConfirmationRequestForApplicationBroker(IPublicCancellationToken cancellationToken);
    }
}
