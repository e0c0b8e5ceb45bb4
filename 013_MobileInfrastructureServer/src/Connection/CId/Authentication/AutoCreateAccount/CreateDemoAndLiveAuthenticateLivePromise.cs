/*
 * Mirrors the demo-authenticating promise with the order reversed: it creates a demo account first
 * and then a live one, and completes with the live creation's result. Failures from either step
 * complete the promise with the failure's result through the same RaiseCompleted call that success
 * uses, so the caller must inspect the returned result.
 */
using Core.Container;
using Core.Tools.Cancellation;
using Core.Tools.Threading.Asserts;
using Mobile.Domain.CId.Account;
using Mobile.Domain.CId.Authentication;
using Mobile.Domain.Promises;
using Mobile.Domain.Repositories.Account;
using Mobile.Infrastructure.Server.Connection.CId.Authentication.AccountCreation;
using System;
using System.Threading;

namespace Mobile.Infrastructure.Server.Connection.CId.Authentication.AutoCreateAccount;

[Export(InstanceKind.Transient, typeof(ICreateDemoAndLiveAuthenticateLivePromise))]
public class CreateDemoAndLiveAuthenticateLivePromise : Promise<Domain.Connection.AuthenticationActionResult>, ICreateDemoAndLiveAuthenticateLivePromise
{
  [Obsolete("Use async await instead")]
  public CreateDemoAndLiveAuthenticateLivePromise(Func<CancellationToken, ICreateDefaultLinkedLiveAccountPromise> createLiveAccountActionFactory, ICreateDefaultLinkedDemoAccountPromiseFactory createDemoAccountActionFactory, CancellationToken cancellationToken) : base(cancellationToken)
  {
    ThreadAssert.IsMain();

    // Live creation starts only after demo creation succeeds, and the demo result is dropped.
    createDemoAccountActionFactory.Create(cancellationToken)
                                    .OnFailure(RaiseUnknownResult)
                         .OnSuccessContinueWith(_ => createLiveAccountActionFactory.Invoke(cancellationToken))
                         .OnFailure(RaiseUnknownResult)
                         .OnSuccess(RaiseSuccessResult);
  }


  private void RaiseSuccessResult(Domain.Connection.AuthenticationActionResult authenticationActionResult)
  {
    RaiseCompleted(authenticationActionResult);
  }


  private void RaiseUnknownResult(Domain.Connection.AuthenticationActionResult authenticationActionResult)
  {
    RaiseCompleted(authenticationActionResult);
  }
}
