using Mobile.Domain.Application.Ready;

namespace Mobile.Domain.Account;

/// <summary>
/// Runs one account creation at a time and reports how it went.
/// </summary>
public interface ICreateAccountController : IReadyStatusProviderExtended
{
    event Action Started;

    event Action<CreateAccountError> Failed;

    event Action<AccountCreatedArgs> Succeeded;

    void Cancel();
}
