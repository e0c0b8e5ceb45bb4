using Core.Container;
using Mobile.Domain.Application.Ready;
using Mobile.Domain.Promises;
using Mobile.Domain.Symbols;
using Mobile.Domain.Symbols.Exchangers;

namespace Mobile.Infrastructure.Server.Symbol.Conversions;

/// <summary>
/// Makes the exchanger from one asset to another: one to one for the same asset, otherwise along the chain of
/// symbols that the trading server names for the conversion, each symbol crossed from base to quote (times the
/// bid) or from quote to base (divided by the ask). Ready while the conversion symbols can be asked for.
/// </summary>
[Export(InstanceKind.SharedPerApplication, typeof(IExchangerAsyncManager), typeof(IExchangerAsyncFactory))]
public class ExchangerAsyncManager : ReadyStatusWrapper, IExchangerAsyncManager, IExchangerAsyncFactory
{
    private readonly ISymbolsForConversionProvider _symbolsForConversionProvider;
    private readonly IShiftedQuotesProvider _quotesProvider;

    public ExchangerAsyncManager(ISymbolsForConversionProvider symbolsForConversionProvider, IShiftedQuotesProvider quotesProvider)
        : base(symbolsForConversionProvider)
    {
        _symbolsForConversionProvider = symbolsForConversionProvider;
        _quotesProvider = quotesProvider;
    }

    public IPromise<CreateExchangerResult> CreateExchangerAsync(IAsset from, IAsset to) => CreateExchangerAsync(from, to, null);

    public IPromise<CreateExchangerResult> CreateExchangerAsync(IAsset from, IAsset to, CancellationToken? cancellationToken = default)
    {
        if (from.AssetId == to.AssetId)
        {
            return Promise.WithResult(new CreateExchangerResult(true, new OneToOneAssetExchanger()));
        }

        var promise = new Promise<CreateExchangerResult>(cancellationToken);
        _symbolsForConversionProvider.Get(from, to).Completed += result =>
        {
            if (promise.IsCompleted)
            {
                return;
            }

            promise.RaiseCompleted(result.Succeed && result.Symbols.Any()
                ? new CreateExchangerResult(true, Chain(from, result.Symbols))
                : new CreateExchangerResult(false, null));
        };
        return promise;
    }

    private IAssetExchanger Chain(IAsset from, IEnumerable<ISymbol> symbols)
    {
        var current = from;
        var exchangers = new List<IAssetExchanger>();
        foreach (var symbol in symbols)
        {
            if (symbol.BaseAsset.AssetId == current.AssetId)
            {
                exchangers.Add(new DirectAssetExchanger(symbol, _quotesProvider));
                current = symbol.QuoteAsset;
            }
            else
            {
                exchangers.Add(new InverseAssetExchanger(symbol, _quotesProvider));
                current = symbol.BaseAsset;
            }
        }

        return exchangers.Count == 1 ? exchangers[0] : new ChainedAssetExchanger(exchangers);
    }
}
