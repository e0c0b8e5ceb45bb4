/*
 * Fetches the account's starting balance from the server once the server communicator is ready,
 * and exposes it with its own ready flag. The constructor subscribes to the communicator's ready
 * changes and also tries at once. Each ready change clears readiness and, if the communicator is
 * ready, sends a new initial-balance request. The reply callback converts the raw balance to money
 * and only then marks the provider ready, so readers should check IsReady before using
 * StartingBalance.
 */
using System;
using Core.Container;
using Core.Protobuf.Common.Extensions;
using Core.Protobuf.Server.Common;
using Core.Tools.Threading;
using Mobile.Domain.Application.Ready;
using Mobile.Domain.Connection;
using Mobile.Domain.Promises.Requests;

namespace Mobile.Infrastructure.Server.Statistic
{
	[Export(InstanceKind.SharedPerApplication, typeof(IStartingBalanceProvider))]
	public class StartingBalanceProvider : ReadyStatusProviderBase, IStartingBalanceProvider, IDisposable
	{
		private readonly IServerCommunicator _serverCommunicator;

		public StartingBalanceProvider(IServerCommunicator serverCommunicator)
			: base(ThreadKind.Main)
		{
			_serverCommunicator = serverCommunicator;
			// Subscribing before the first attempt means a communicator that becomes ready later
			// still triggers the request.
			_serverCommunicator.IsReadyChanged += ServerCommunicatorOnIsReadyChanged;
			GetStartingBalanceIfReady();
		}

		public decimal StartingBalance { get; private set; }

		private void GetStartingBalanceIfReady()
		{
			// Cleared on every ready change, including the communicator going not ready, so the
			// previous balance is not reported as ready while a new request is pending.
			IsReady = false;
			if (_serverCommunicator.IsReady)
			{
				GetStartingBalance();
			}
		}

		private void ServerCommunicatorOnIsReadyChanged()
		{
			GetStartingBalanceIfReady();
		}

		private void GetStartingBalance()
		{
			var request = new ProtoGetInitialBalanceReq();
			_serverCommunicator.SendRequest(request)
				.OnComplete(ServerRequestOnComplete);
		}

		private void ServerRequestOnComplete(OperationResultArgs args)
		{
			if (!args.Succeed)
			{
				// On failure the balance is zeroed and IsReady stays false, because it was cleared
				// before the request was sent.
				StartingBalance = decimal.Zero;
				return;
			}
			var response = (ProtoGetInitialBalanceRes) args.Response;
			StartingBalance = GetStartingBalanceConvertedToMoney(response);
			IsReady = true;
		}

		private static decimal GetStartingBalanceConvertedToMoney(ProtoGetInitialBalanceRes protoGetInitialBalanceRes)
		{
			return protoGetInitialBalanceRes.ToMoneyWithPrecision(protoGetInitialBalanceRes.Balance);
		}

		public void Dispose()
		{
			_serverCommunicator.IsReadyChanged -= ServerCommunicatorOnIsReadyChanged;
		}
	}
}
