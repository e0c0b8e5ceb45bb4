/*
 * Sends a create-referral request on a given CId connection when third-party IB referral data is
 * stored. The stored data is cleared only after the server reports success. The returned task
 * completes with true or false and is not faulted by a server failure.
 */
using System.Threading.Tasks;
using Core.Container;
using Core.Protobuf.CId.Messages;
using Mobile.Domain.CId;
using Mobile.Domain.Connection;
using Mobile.Domain.Promises.Requests;
using Mobile.Infrastructure.Partner;
using Mobile.Infrastructure.Server.Connections.CId;

namespace Mobile.Infrastructure.CId
{
	[Export(typeof(ICreateReferralService), InstanceKind.Factory)]
	public class CreateReferralService : ICreateReferralService
	{
		public const string IBEnvironmentName = "live";
		private readonly IThirdPartyIBParametersStorage _thirdPartyIBParametersStorage;

		public CreateReferralService(IThirdPartyIBParametersStorage thirdPartyIBParametersStorage)
		{
			_thirdPartyIBParametersStorage = thirdPartyIBParametersStorage;
		}

		/// <summary>
		/// Stays true after a failed send, because the stored data is cleared only on success, so a
		/// later SendRequest can try again.
		/// </summary>
		public bool HasPendingData => _thirdPartyIBParametersStorage.ReferralTraderData != null;

		public Task SendRequest(ICIdConnection connection)
		{
			// With no referral data there is nothing to send, and an already completed task is
			// returned.
			if (_thirdPartyIBParametersStorage.ReferralTraderData == null)
			{
				return Task.CompletedTask;
			}

			var tcs = new TaskCompletionSource<bool>();
			var request = new ProtoCIDCreateReferralReq
			{
				IbEnvironmentName = IBEnvironmentName,
				PlantId = _thirdPartyIBParametersStorage.ReferralTraderData.PlantId,
				TraderId = _thirdPartyIBParametersStorage.ReferralTraderData.TraderId
			};
			connection.SendRequest(request)
				.OnComplete((OperationResultArgs args) =>
				{
					if (args.Succeed)
					{
						// The result is set before the storage is cleared, so continuations may
						// run while HasPendingData still reads true.
						tcs.SetResult(true);
						_thirdPartyIBParametersStorage.Clear();
					}
					else
					{
						tcs.SetResult(false);
					}
				});
			return tcs.Task;
		}
	}
}
