/*
 * Creates a default linked demo account and then logs in to the server with it, presenting both
 * steps to the caller as one promise. CreateAndLogIn builds the outer promise on the caller's
 * cancellation token and starts the creation promise from the factory with the matching system
 * token. A failure of the creation or of the login is passed to the outer promise, and a
 * successful login raises the outer promise's completion with the login result.
 */
using Core.Container;
using Core.Tools.Cancellation;
using Mobile.Domain.Connection;
using Mobile.Domain.Promises;
using Mobile.Infrastructure.Server.Connection.CId.Authentication.AccountCreation;

namespace Mobile.Infrastructure.Connection.CId.Authentication.AutoCreateAccount
{
	[Export(InstanceKind.ShareInOwnerAndChildContainers, typeof(IAutoCreateDemoAccountService))]
	public class AutoCreateDemoAccountService : IAutoCreateDemoAccountService
	{
		private readonly IConnectionManager _connectionManager;
		private readonly ICreateDefaultLinkedDemoAccountPromiseFactory _createDemoAccountActionFactory;

		public AutoCreateDemoAccountService(
			ICreateDefaultLinkedDemoAccountPromiseFactory createDemoAccountActionFactory,
			IConnectionManager connectionManager)
		{
			_createDemoAccountActionFactory = createDemoAccountActionFactory;
			_connectionManager = connectionManager;
		}

		public IPromise<AuthenticationActionResult> CreateAndLogIn(IPublicCancellationToken publicCancellationToken)
		{
			var loginDemoAccountPromise = new Promise<AuthenticationActionResult>(publicCancellationToken);
			_createDemoAccountActionFactory.Create(publicCancellationToken.SystemThreadingToken)
				.OnFailureComplete(loginDemoAccountPromise)
				.OnSuccessContinueWith(LoginToCreatedAccount)
				.OnFailureComplete(loginDemoAccountPromise)
				.OnSuccess(loginDemoAccountPromise.RaiseCompleted);
			return loginDemoAccountPromise;
		}

		/// <summary>
		/// Logs in with the trader account carried by the creation result, and the promise it
		/// returns becomes the second stage of the chain in CreateAndLogIn.
		/// </summary>
		private IPromise<AuthenticationActionResult> LoginToCreatedAccount(AuthenticationActionResult result)
		{
			return _connectionManager.LoginToServerWithCreatedAccount(result.TraderAccount);
		}
	}
}
