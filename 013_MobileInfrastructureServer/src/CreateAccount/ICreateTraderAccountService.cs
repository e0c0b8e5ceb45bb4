/*
 * Creates a trader account from parameters, returning a promise with the result; it is cancellable
 * via a standard token and reports readiness through IReadyStatusProvider.
 */
using Mobile.Domain.Account;
using Mobile.Domain.Account.Params;
using Mobile.Domain.Application.Ready;
using Mobile.Domain.Promises;
using System.Threading;

namespace Mobile.Infrastructure.Server.CreateAccount;

public interface ICreateTraderAccountService: IReadyStatusProvider
{
    IPromise<CreateTraderAccountPromiseResult> CreateAccount( CreateAccountParameters createAccountParameters, CancellationToken cancellationToken );
}
