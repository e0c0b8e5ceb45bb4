/*
 * Creates a trading account on request, reports the outcome through a promise, and announces a
 * created account through AccountSuccessfullyCreated.
 */
using System.Threading;
using Mobile.Domain.Promises;

namespace Mobile.Domain.CId.Authentication;

using Account;
using Application.Ready;
using Connection;

public interface IAutoCreateNewTradingAccountService : IReadyStatusProviderExtended
{
	IPromise<AuthenticationActionResult> CreateAccount(CancellationToken cancellationToken);

	event Action<ICIdTraderAccount> AccountSuccessfullyCreated;
}
