/*
 * Another marker promise type, also resolving to an authentication action result with no members
 * of its own.
 */
using Mobile.Domain.Connection;
using Mobile.Domain.Promises;

namespace Mobile.Infrastructure.Server.Connection.CId.Authentication.AccountCreation
{
    public interface ICreateDefaultLinkedOAuthDemoAccountPromise : IPromise<AuthenticationActionResult>
    {
    }
}
