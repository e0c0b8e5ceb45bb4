/*
 * Turns the user's choice to have their own statement emailed into a server request and reports
 * the outcome as a ServerResult. Ready status comes from the CId communicator passed to the base,
 * while the request itself goes through the separate server communicator.
 */
using Core.Container;
using Core.Protobuf.Server.Common;
using Mobile.Domain.Account;
using Mobile.Domain.Application.Ready;
using Mobile.Domain.CId.Authentication;
using Mobile.Domain.CId.EmailAlerts;
using Mobile.Domain.Connection;
using Mobile.Domain.Connection.Promises;
using Mobile.Domain.Promises;

namespace Mobile.Infrastructure.Server.Connection.CId.Alerts
{
	[Export(InstanceKind.SingleInstancePerRegistering, typeof(IEmailStatementAlertService))]
	public class EmailStatementAlertService : ReadyStatusWrapper, IEmailStatementAlertService
	{
		private readonly IServerCommunicator _serverCommunicator;

		public EmailStatementAlertService(ICIdCommunicator cIdMainConnectionManager, IServerCommunicator serverCommunicator)
			: base(cIdMainConnectionManager)
		{
			_serverCommunicator = serverCommunicator;
		}

		public IPromise<ServerResult> ModifyEmailStatementAlert(bool value)
		{
			return _serverCommunicator.SendRequestAsPromise(new ProtoChangeSendOwnStatementReq
			{
				SendOwnStatement = value,
			}).ConvertResult(response => new ServerResult(response.Succeed, response.Error));
		}
	}
}
