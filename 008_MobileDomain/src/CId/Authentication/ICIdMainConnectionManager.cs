/*
 * Main connection to the identity service. It joins request sending, connection status and
 * logged-in user access with sign-in, sign-up, log-out and disconnect calls.
 */
using Core.Tools.Cancellation;
using Mobile.Domain.Connection;
using Mobile.Domain.CId.ThirdPartyAuthentication;

namespace Mobile.Domain.CId.Authentication;

using Account;
using Connection.Promises;
using Promises;
using Connection.Tasks;
using Application.Ready;

public interface ICIdMainConnectionManager
    : ICIdCommunicator, ICIdMainConnectionStatusProvider, ICIdLoggedInUserService
{
    /// <summary>
    /// Plain token login takes no cancellation token, while the OAuth variant below does.
    /// </summary>
    Task<CIdTokenAuthenticationResult> LoginWithToken(string authToken);

	Task<CIdTokenAuthenticationResult> LoginWithOAuthTokenAsync(string token, IPublicCancellationToken cancellationToken);

	Task LogOut();

	void Disconnect(DisconnectReason disconnectReason);

	Task<CIdSignUpResult> SignUp(string email, string password, bool reconnectAutomatically);

	/// <summary>
	/// Credential and external-token sign-in take keepLoggedIn, which sign-up replaces with
	/// reconnectAutomatically.
	/// </summary>
	Task<CIdCredentialsAuthenticationResult> SignInWithCredentials(string login, string password, bool keepLoggedIn);

	Task<CIdExternalTokenAuthenticationResult> SignInWithExternalToken(string externalToken, ExternalTokenType externalTokenType, bool keepLoggedIn);

    /// <summary>
    /// Asks for a created account to be checked and set as desired; the paired event carries that
    /// account id.
    /// </summary>
    void VerifyCreatedAccountIsReadyAndSetAsDesired(long cidTraderAccountId);

    event Action<long> VerifyCreatedAccountIsReadyRequested;
}
