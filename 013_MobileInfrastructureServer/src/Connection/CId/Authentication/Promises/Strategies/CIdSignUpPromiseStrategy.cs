/*
 * Converts a CID sign-up reply into a CIdSignUpResult by translating the reply's profile into a
 * domain profile; a failure only wraps the error.
 */
using Core.Protobuf.CId.Messages;
using Mobile.Domain.CId.Authentication;
using Mobile.Domain.Connection;
using Mobile.Infrastructure.Server.Connection.CId.Translators;

namespace Mobile.Infrastructure.Server.Connection.CId.Authentication.Promises.Strategies;

public class CIdSignUpPromiseStrategy : ICIdAuthenticationPromiseStrategy<CIdSignUpResult>
{
  private readonly ICIdProfileTranslator _userProfileTranslator;


  public CIdSignUpPromiseStrategy(ICIdProfileTranslator translator)
  {
    _userProfileTranslator = translator;
  }


  public CIdSignUpResult CreateSuccessfulResult(object response)
  {
    // A response of any other type makes this cast throw InvalidCastException.
    var                     response2     = (ProtoCHCreateCtidRes)response;
    ProtoCHCtidProfile profile = response2.Profile;

    // When the profile carries no token (null or ""), the reply's top-level token is copied onto
    // it, so the translated profile has one. This changes the reply's profile object in place.
    if (string.IsNullOrEmpty(profile.AuthToken))
    {
      profile.AuthToken = response2.AuthToken;
    }

    return new CIdSignUpResult(_userProfileTranslator.ToDomain(profile));
  }


  public CIdSignUpResult CreateFailedResult(Error error)
  {
    return new CIdSignUpResult(error);
  }
}
