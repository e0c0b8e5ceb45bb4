/*
 * Account creation across brokers over OAuth. It has synchronous demo flags, an async
 * live-creation check and an async call that creates the given account type by OAuth link. Both
 * async calls take a cancellation token.
 */
using Mobile.Domain.Application.Ready;
using Core.Tools.Cancellation;

namespace Mobile.ViewModels.CreateAccount
{    
    public interface ICreateCrossBrokerAccountOAuthService : IReadyStatusProviderExtended
    {
        bool IsDemoAccountCreationAllowed { get; }

        bool IsDemoAccountInAppCreationAllowed { get; }

        Task<bool> GetIsLiveAccountCreationAllowedAsync(IPublicCancellationToken cancellationToken);
        
        Task CreateAccountByOAuthLink(AccountCreationType accountCreationType, IPublicCancellationToken cancellationToken);
    }
}
