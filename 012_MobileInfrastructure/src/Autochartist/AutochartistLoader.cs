/*
 * Requests autochartist patterns for one symbol and broker from the CId server and completes a
 * promise with the result. A failed request is logged and completes the promise with an
 * unsuccessful result and an empty array rather than failing it. A successful response is filtered
 * and translated to domain objects. The base wrapper takes its ready status from the communicator.
 */
using System;
using System.Linq;
using Core.Container;
using Core.Protobuf.CId.Messages;
using Core.Tools.Application.Instrumentation.Log;
using Core.Tools.Cancellation;
using Mobile.Domain.Application.Ready;
using Mobile.Domain.Autochartist;
using Mobile.Domain.CId.Authentication;
using Mobile.Domain.Connection;
using Mobile.Domain.Connection.Promises;
using Mobile.Domain.Extensions;
using Mobile.Domain.Promises;
using Mobile.Infrastructure.Translators;

namespace Mobile.Infrastructure.Autochartist;

[Export(typeof(IAutochartistLoader))]
public class AutochartistLoader : ReadyStatusWrapper, IAutochartistLoader
{
	private static readonly ILogger _logger = LoggerFactory.GetClassLogger("AutochartistLoader");

	private readonly IAutochartistTranslator _autochartistTranslator;
	private readonly ICIdCommunicator _cIdCommunicator;

	public AutochartistLoader(
		ICIdCommunicator cIdCommunicator,
		IAutochartistTranslator autochartistTranslator)
		: base(cIdCommunicator)
	{
		_cIdCommunicator = cIdCommunicator;
		_autochartistTranslator = autochartistTranslator;
	}

	public Promise<LoadingAutochartistResult> LoadAsync(string symbolAlias, string brokerName, IPublicCancellationToken cancellationToken)
	{
		// Throws InvalidOperationException when called before the communicator is ready, instead
		// of returning a failed promise.
		this.ThrowInvalidOperationExceptionIfNotReady(nameof(AutochartistLoader));
		var req = new ProtoCIDGetAutochartistReq
		{
			BrokerName = brokerName,
			Symbol = { symbolAlias }
		};


		var result = new Promise<LoadingAutochartistResult>(cancellationToken);

		_cIdCommunicator.SendRequestAsPromise(req, cancellationToken.SystemThreadingToken)
			.OnSuccess(response => { OnServerDataLoadCompleted(result, response); })
			.OnFailure(response =>
			{
				_logger.Info($"Could not load autochartists. Error: {response.Error}");
				result.RaiseCompleted(new LoadingAutochartistResult(false, Array.Empty<IAutochartist>()));
			});

		return result;
	}

	private void OnServerDataLoadCompleted(Promise<LoadingAutochartistResult> promise, IResultWithResponse result)
	{
		var response = (ProtoCIDGetAutochartistRes)result.Response!;
		// Patterns whose interval or type field is not set are dropped before translation, and
		// translated ones without a URL after it; for example, three patterns, one missing its
		// type and one yielding no URL, produce one item.
		var autochartists = response.Pattern
			.Where(autochartist => autochartist.ShouldSerializeInterval() && autochartist.ShouldSerializeType())
			.Select(autochartist => _autochartistTranslator.ToDomain(autochartist))
			.Where(autochartist => autochartist.Url != null)
			.ToArray();

		promise.RaiseCompleted(new LoadingAutochartistResult(true, autochartists));
	}
}
