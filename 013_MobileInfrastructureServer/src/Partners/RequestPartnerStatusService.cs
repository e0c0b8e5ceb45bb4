/*
 * Sends a ProtoTraderRequestIbBecomingReq to the server and returns a promise of the result. A
 * PartnerAlreadyExists error is reported as success, so a repeated request looks the same to
 * callers as a first one that worked.
 */
using System.Threading;
using Core.Container;
using Core.Protobuf.Server.Common;
using Mobile.Domain.Application.Ready;
using Mobile.Domain.Connection;
using Mobile.Domain.Connection.Promises;
using Mobile.Domain.Partner;
using Mobile.Domain.Promises;
using Mobile.Domain.Trading;
using Mobile.Infrastructure.Server.Extensions;

namespace Mobile.Infrastructure.Server.Partners
{
	[Export(InstanceKind.Single, typeof(IRequestPartnerStatusService))]
	public class RequestPartnerStatusService : ReadyStatusWrapper, IRequestPartnerStatusService
	{
		private readonly IServerCommunicator _communicator;

		public RequestPartnerStatusService(IServerCommunicator communicator) : base(communicator)
		{
			_communicator = communicator;
		}

		public IPromise<ServerResult> Request()
		{
			// With CancellationToken.None, callers cannot cancel this promise; it completes only
			// when the server request completes.
			var promise = new Promise<ServerResult>(CancellationToken.None);
			_communicator.SendRequestAsPromise(new ProtoTraderRequestIbBecomingReq())
						   .OnCompleted(result =>
						   {
							   // A failure is checked for this one error code; every other
							   // failure, and every success, is passed on unchanged.
							   if (!result.Succeed && result.Error.ErrorCode.TranslateToDomain() == ErrorCode.PartnerAlreadyExists)
							   {
								   promise.RaiseCompleted(ServerResult.Success);
								   return;
							   }
							   promise.RaiseCompleted(result);
						   });
			return promise;
		}
	}
}
