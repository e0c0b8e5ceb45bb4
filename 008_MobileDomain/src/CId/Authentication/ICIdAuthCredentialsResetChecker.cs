/*
 * Decides from a connection error whether stored credentials should be reset.
 */
using Mobile.Domain.Connection;

namespace Mobile.Domain.CId.Authentication;

public interface ICIdAuthCredentialsResetChecker
{ 
    bool ShouldResetCredentials(Error error);
}
