/*
 * Turns either a raw response object or an error into the caller's result type, with one method
 * for each outcome.
 */
using Core.Protobuf.CId.Messages;
using Mobile.Domain.CId.Authentication;
using Mobile.Domain.Connection;

namespace Mobile.Infrastructure.Server.Connection.CId.Authentication.Promises.Strategies;

public interface ICIdAuthenticationPromiseStrategy<TResult>
{
    TResult CreateSuccessfulResult(object response);

    TResult CreateFailedResult(Error error);
}
