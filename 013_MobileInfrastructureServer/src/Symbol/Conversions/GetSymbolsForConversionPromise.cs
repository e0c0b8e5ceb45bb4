/*
 * Promise that finds the symbols usable to convert between two assets, using two steps: a server
 * request with the two asset ids, then a repository lookup that turns the returned symbol ids into
 * full models. All work starts in the constructor, so creating the instance sends the request. If
 * either step fails, the promise completes with the shared Failed result; otherwise it completes
 * with success and the loaded models.
 */
using System;
using System.Linq;
using Mobile.Domain.Connection;
using Mobile.Domain.Promises;
using Mobile.Domain.Promises.Requests;
using Core.Protobuf.Server.Common;
using Core.Tools.Cancellation;
using Mobile.Domain.Symbols;
using Mobile.Domain.Symbols.Exchangers;
using Mobile.Domain.Symbols.Promises;

namespace Mobile.Infrastructure.Server.Symbol.Conversions
{
	public class GetSymbolsForConversionPromise : Promise<GetSymbolsForConversionResult>
	{
		private readonly ISymbolRepository _symbolRepository;

		[Obsolete("Use async await instead")]
		public GetSymbolsForConversionPromise(IAsset from, IAsset to, IRequestSender requestSender, ISymbolRepository symbolRepository)
		: base((System.Threading.CancellationToken?)null)
		{
			// Null assets throw before any request is sent.
			if (from == null)
			{
				throw new ArgumentNullException(nameof(from));
			}
			if (to == null)
			{
				throw new ArgumentNullException(nameof(to));
			}
			// The from asset is sent as FirstAssetId and the to asset as LastAssetId, so argument
			// order matters.
			var request = new ProtoGetSymbolsForConversionReq {FirstAssetId = from.AssetId, LastAssetId = to.AssetId};
			_symbolRepository = symbolRepository;
			requestSender.SendRequest(request)
				.OnComplete(OnSymbolsForConversionReceived);
		}

		private void OnSymbolsForConversionReceived(OperationResultArgs resultArgs)
		{
			if (!resultArgs.Succeed)
			{
				RaiseCompleted(GetSymbolsForConversionResult.Failed);
				return;
			}

			var response = resultArgs.Response as ProtoGetSymbolsForConversionRes;
			// The lookup runs with PublicCancellationToken.None, matching the null token passed to
			// the base, so it cannot be cancelled from here.
			_symbolRepository.GetSeveralSymbolModelsByIds(response.Symbol.Select(symbol => symbol.Id), PublicCancellationToken.None)
				.OnCompleted(symbolResult =>
				{
					if (!symbolResult.Succeed)
					{
						RaiseCompleted(GetSymbolsForConversionResult.Failed);
						return;
					}
					RaiseCompleted(new GetSymbolsForConversionResult(true, symbolResult.SymbolModels));
				});
		}
	}
}
