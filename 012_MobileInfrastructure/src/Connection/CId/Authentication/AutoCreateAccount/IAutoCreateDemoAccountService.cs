/*
 * Declares one cancellable CreateAndLogIn call that returns an IPromise of
 * AuthenticationActionResult instead of a Task.
 */
using Mobile.Domain.Connection;
using Mobile.Domain.Promises;
using Core.Tools.Cancellation;

namespace Mobile.Infrastructure.Connection.CId.Authentication.AutoCreateAccount
{
    public interface IAutoCreateDemoAccountService
    {
        IPromise<AuthenticationActionResult> CreateAndLogIn(IPublicCancellationToken publicCancellationToken);
    }
}
