/*
 * Checks that a newly opened proxy connection actually reaches CId by sending a session-id request
 * through the given sender, bounded by a five-second timer. A response completes the promise as a
 * success, carrying the session id from the reply. Any failure of the wrapped request completes it
 * unsuccessfully with a null value. Each run logs a freshly generated id, so its start and outcome
 * lines can be matched. The request is sent from the constructor, so the promise is running as
 * soon as it exists.
 */
using System;
using System.Threading;
using Core.Protobuf.CId.Messages;
using Core.Tools.Application.Instrumentation.Log;
using Core.Tools.Extensions;
using Core.Tools.Timers.PowerConsumingTimer;
using Mobile.Domain.Connection;
using Mobile.Domain.Connection.Promises;
using Mobile.Domain.Promises;
using Core.Tools.Guid;

namespace Mobile.Infrastructure.Server.Connections.CId;

public sealed class ProxyDiagnosticPromise : Promise<ValuePromiseResult<string?>>
{
	private static readonly ILogger _logger = LoggerFactory.GetClassLogger("ProxyDiagnosticPromise");

	private static readonly TimeSpan _sessionIdRequestTimeout = 5.Seconds();

	[Obsolete("Use async await instead")]
	public ProxyDiagnosticPromise(IRequestAsPromiseSender connection, CancellationToken cancellationToken, IPowerConsumingMainThreadTimerFactory powerConsumingMainThreadTimerFactory, IGuidService guidService)
		: base(cancellationToken)
	{
		string diagnosticId = guidService.CreateNewGuidString();
		_logger.Info("Proxy diagnostic " + diagnosticId + " started");
		connection.SendRequestAsPromise(new ProtoCHGetSessionIdReq(), cancellationToken).WrapWithTimeout(powerConsumingMainThreadTimerFactory, _sessionIdRequestTimeout).OnSuccess(delegate(PromiseResultWithResponse r)
		{
			_logger.Info("ProtoCHGetSessionIdRes received, proxy has connection to CId, diagnosticId is " + diagnosticId);
			// Success does not require a session id: if the response is not a
			// ProtoCHGetSessionIdRes, the value is null but the result still succeeds.
			RaiseCompleted(new ValuePromiseResult<string?>(success: true, (r.Response as ProtoCHGetSessionIdRes)?.SessionId));
		}).OnFailure(delegate(PromiseResultWithResponse r)
		{
			_logger.Info($"ProtoCHGetSessionIdRes has not been received in time: [${_sessionIdRequestTimeout.TotalSeconds}] seconds. Proxy failed diagnostic, diagnosticId is {diagnosticId}. Details: {((ServerResult)r).Error}");
			RaiseCompleted(new ValuePromiseResult<string?>(success: false, null));
		});
	}
}
