/*
 * Drives login and logout for two connections, Server and CId. CId logins go by token, external
 * token, credentials or sign-up and return typed results as Tasks. Server logins take a trader
 * account and return promises.
 */
using Mobile.Domain.CId.Account;
using Mobile.Domain.CId.Authentication;
using Mobile.Domain.Promises;

namespace Mobile.Domain.Connection;

public interface IConnectionManager
{
	IServerConnectionStatusProvider Server { get; }

	ICIdMainConnectionStatusProvider CId { get; }

	Task LogOutFromCIdAndServerButWaitCIdConnectionAppeared();

	IPromise<AuthenticationActionResult> LoginToServerWithCreatedAccount(ICIdTraderAccount cIdTraderAccount);

	IPromise<AuthenticationActionResult> LoginToServerWithExistingAccount(ICIdTraderAccount cIdTraderAccount);

	void DisconnectFromServer(DisconnectReason reason);

	Task<CIdTokenAuthenticationResult> LoginToCId(string authToken);

	Task<CIdExternalTokenAuthenticationResult> LoginToCIdWithExternalToken(string externalToken, ExternalTokenType externalTokenType, bool keepLoggedIn);

	Task<CIdCredentialsAuthenticationResult> LoginToCIdWithCredentials(string login, string password, bool keepLoggedIn);

	Task<CIdSignUpResult> SignUpToCId(string email, string password, bool reconnectAutomatically);

	/// <summary>
	/// Unlike the void DisconnectFromServer and DisconnectFromCId, this returns a Task, so callers
	/// can await the combined logout.
	/// </summary>
	Task LogOutFromCIdAndServer(DisconnectReason reason);

	void DisconnectFromCId(DisconnectReason disconnectReason);

	void ResetServerConnection();

	void ReconnectToAnotherAccountIfNeeded(long removedAccountId);
}
