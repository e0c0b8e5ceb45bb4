/*
 * A marker promise type for an authentication action result that declares nothing further.
 */
using Mobile.Domain.Connection;
using Mobile.Domain.Promises;

namespace Mobile.Infrastructure.Server.Connection.CId.Authentication.AutoCreateAccount;

public interface ICreateDemoAndLiveAuthenticateLivePromise : IPromise<AuthenticationActionResult>
{
}
