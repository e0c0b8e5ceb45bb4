/*
 * Promise that completes when a server request reports its outcome, turning that outcome into a
 * result carrying the response, the success flag and an error. It must be built on the main thread
 * and subscribes to the request at once.
 */
using System;
using System.Diagnostics.CodeAnalysis;
using System.Threading;
using Core.Tools.Threading;
using Asserts = Core.Tools.Threading.Asserts;
using Mobile.Connection.Connection;
using Mobile.Domain.Connection;
using Mobile.Domain.Connection.Promises;
using Mobile.Domain.Promises;

namespace Mobile.Connection.Promises
{
	public class
		SendRequestPromise : Promise<PromiseResultWithResponse>
	{
		private readonly Func<ConnectionError> _connectionErrorFactory;
		private readonly IResponseErrorTranslator _errorTranslator;
		private readonly IServerRequest _request;

		public SendRequestPromise(
			IServerRequest request,
			IResponseErrorTranslator errorTranslator,
			Func<ConnectionError> connectionErrorFactory,
			CancellationToken? cancellationToken = null) : base(cancellationToken)
		{
			Asserts.ThreadAssert.IsMain();

			_request = request;
			_errorTranslator = errorTranslator;
			_connectionErrorFactory = connectionErrorFactory;

			_request.Complete += OnRequestComplete;
		}

		private void OnRequestComplete(OperationResultArgs operationResultArgs)
		{
			// Unsubscribing first keeps a later Complete from completing this promise again and
			// lets the request drop its reference to it.
			_request.Complete -= OnRequestComplete;

			// A timeout uses the injected connection error factory; every other result, success
			// included, goes through the translator.
			var error = operationResultArgs.OperationResult == OperationResult.TimeOut
				? _connectionErrorFactory()
				: _errorTranslator.Translate(operationResultArgs);

			RaiseCompleted(new PromiseResultWithResponse(objectResponse: operationResultArgs.Response,
				resultState: operationResultArgs.Succeed, error: error));
		}
	}
}
