/*
 * Creates a live account and then a demo account in sequence on the caller's token, and completes
 * with the demo creation's result. If either step fails, this promise still completes, carrying
 * the failure's result, because failure and success both go through RaiseCompleted.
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
using Action = System.Action;

namespace Mobile.Infrastructure.Server.Connection.CId.Authentication.AutoCreateAccount;

[Export(InstanceKind.Transient, typeof(ICreateDemoAndLiveAuthenticateDemoPromise))]
public class CreateDemoAndLiveAuthenticateDemoPromise : Promise<Domain.Connection.AuthenticationActionResult>, ICreateDemoAndLiveAuthenticateDemoPromise
{
  [Obsolete("Use async await instead")]
  public CreateDemoAndLiveAuthenticateDemoPromise(Func<CancellationToken, ICreateDefaultLinkedLiveAccountPromise> createLiveAccountActionFactory, ICreateDefaultLinkedDemoAccountPromiseFactory createDemoAccountActionFactory, CancellationToken cancellationToken) : base(cancellationToken)
  {
    ThreadAssert.IsMain();

    // The live result is dropped by OnSuccessContinueWith; demo creation starts only after live
    // creation succeeds.
    createLiveAccountActionFactory.Invoke(cancellationToken)
                         .OnFailure(RaiseUnknownResult)
                         .OnSuccessContinueWith(_ => createDemoAccountActionFactory.Create(cancellationToken))
                         .OnFailure(RaiseUnknownResult)
                         .OnSuccess(RaiseSuccessResult);
  }


  private void RaiseSuccessResult(Domain.Connection.AuthenticationActionResult authenticationActionResult)
  {
    RaiseCompleted(authenticationActionResult);
  }


  /// <summary>
  /// Completes with the failure's result exactly as the success path does, so callers must inspect
  /// the result to tell the two apart.
  /// </summary>
  private void RaiseUnknownResult(Domain.Connection.AuthenticationActionResult authenticationActionResult)
  {
    RaiseCompleted(authenticationActionResult);
  }
}
