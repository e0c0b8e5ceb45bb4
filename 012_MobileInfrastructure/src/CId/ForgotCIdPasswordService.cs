/*
 * Sends a forgot-password request over its own CId connection. It connects, sends the request
 * built by IForgotCIdPasswordRequestFactory, and maps the outcome to a ForgotPasswordResult. It
 * then disconnects the connection.
 */
using System;
using Core.Container;
using Core.Protobuf.CId.Messages;
using Core.Tools.Cancellation;
using Mobile.Connection;
using Mobile.Domain.CId;
using Mobile.Domain.CId.ELRONEX;
using Mobile.Domain.Connection;
using Mobile.Domain.Connection.Promises;
using Mobile.Domain.Extensions;
using Mobile.Domain.Promises;
using Mobile.Domain.Promises.Requests;
using Mobile.Domain.Trading;
using Mobile.Infrastructure.Server.Connections.CId;
using Mobile.Infrastructure.Server.Extensions;

namespace Mobile.Infrastructure.CId
{
	[Export(typeof(IForgotCIdPasswordService))]
	public sealed class ForgotCIdPasswordService : IForgotCIdPasswordService, IDisposable
	{
		private readonly ICIdConnection _cidConnection;
		private readonly ICIdConnectPromiseFactory _cIdConnectPromiseFactory;
		private readonly IForgotCIdPasswordRequestFactory _forgotCIdPasswordRequestFactory;

		public ForgotCIdPasswordService(
			Func<string, ICIdConnection> cidConnectionFactory,
			ICIdConnectPromiseFactory cIdConnectPromiseFactory,
			IForgotCIdPasswordRequestFactory forgotCIdPasswordRequestFactory)
		{
			_cIdConnectPromiseFactory = cIdConnectPromiseFactory;
			_forgotCIdPasswordRequestFactory = forgotCIdPasswordRequestFactory;
			// The connection is created once for this service and reused for each request, with a
			// label passed to the factory.
			_cidConnection = cidConnectionFactory("(ForgotPassword)");
		}

		public IPromise<ForgotPasswordResult> SendForgotPasswordRequestAsync(string emailOrCtId,
			IPublicCancellationToken cancellationToken)
		{
			object request = _forgotCIdPasswordRequestFactory.Create(emailOrCtId);
			return RunRequestAsync(request, cancellationToken);
		}

		/// <summary>
		/// OnFailedToConnect is the second handler given to ContinueWith. It turns a failed connect
		/// into a ServerResult carrying CIdConnectionError, so ToForgotPasswordResult handles
		/// connect failures and server failures alike. The connection is disconnected once the
		/// chain completes.
		/// </summary>
		private IPromise<ForgotPasswordResult> RunRequestAsync(object request, IPublicCancellationToken cancellationToken)
		{
			return _cIdConnectPromiseFactory.Create(_cidConnection, cancellationToken)
				.ContinueWith(_ => _cidConnection.SendRequestAsPromise(request), OnFailedToConnect)
				.ConvertResult(ToForgotPasswordResult)
				.OnCompleted(_ => _cidConnection.Disconnect(DisconnectReason.None));
		}

		private static ForgotPasswordResult ToForgotPasswordResult(ServerResult result)
		{
			// Success gives a null domain error code. A failed result with no Error object also
			// gives null.
			ErrorCode? error = result.Succeed ? null : result.Error?.ErrorCode.TranslateToDomain();
			return new ForgotPasswordResult(result, error);
		}

		private static ServerResult OnFailedToConnect(PromiseResult result) =>
			new ServerResult(result.Succeed, result.Succeed ? null : new CIdConnectionError());

		/// <summary>
		/// Disposes the connection created in the constructor.
		/// </summary>
		public void Dispose()
		{
			((IDisposable)_cidConnection).Dispose();
		}
	}
}
