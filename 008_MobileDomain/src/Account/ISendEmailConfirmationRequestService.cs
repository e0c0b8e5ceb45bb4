/*
 * Sends an email confirmation request, either in general or for the application broker. Both calls
 * can be cancelled, and each returns a success flag together with an optional Error.
 */
using Core.Tools.Cancellation;
using Mobile.Domain.Application.Ready;
using Mobile.Domain.Connection;

namespace Mobile.Domain.Account
{
    public interface ISendEmailConfirmationRequestService : IReadyStatusProviderExtended
    {
        Task<(bool Succeeded, Error? Error)> SendEmailConfirmationRequest(IPublicCancellationToken cancellationToken);
        Task<(bool Succeeded, Error? Error)> SendEmailConfirmationRequestForApplicationBroker(IPublicCancellationToken cancellationToken);
    }
}
