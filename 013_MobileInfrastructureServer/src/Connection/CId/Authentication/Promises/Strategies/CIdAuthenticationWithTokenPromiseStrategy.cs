/*
 * Converts the outcome of a token authentication into a CIdTokenAuthenticationResult. On success
 * the response is cast to the token-auth reply and passed, together with the token given at
 * construction, to the result factory; on failure only the error is wrapped.
 */
using Core.Protobuf.CId.Messages;
using Mobile.Domain.CId.Authentication;
using Mobile.Domain.Connection;

namespace Mobile.Infrastructure.Server.Connection.CId.Authentication.Promises.Strategies;

public class CIdAuthenticationWithTokenPromiseStrategy : ICIdAuthenticationPromiseStrategy<CIdTokenAuthenticationResult>
{
  private readonly string                            _authToken;
  private readonly ICIdTokenAuthenticationResultFactory _resultFactory;


  public CIdAuthenticationWithTokenPromiseStrategy(ICIdTokenAuthenticationResultFactory resultFactory, string authToken)
  {
    _resultFactory = resultFactory;
    _authToken     = authToken;
  }


  public CIdTokenAuthenticationResult CreateSuccessfulResult(object response)
  {
    // The cast throws InvalidCastException if the response has any other type.
    var protoCHAuthCtidRes = (IProtoCHAuthCtidRes)response;

    return _resultFactory.Create(_authToken, protoCHAuthCtidRes);
  }


  public CIdTokenAuthenticationResult CreateFailedResult(Error error)
  {
    return new CIdTokenAuthenticationResult(error);
  }
}
