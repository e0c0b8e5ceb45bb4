using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using Core.Container;
using Core.Tools.Cancellation;
using Mobile.Domain.Chart.ChartSource;
using Mobile.Domain.ChartFrames;
using Mobile.Domain.ChartSource;
using Mobile.Domain.Promises;
using Mobile.Domain.Symbols;
using Mobile.Domain.Symbols.Quotes;
using Mobile.Infrastructure.Server.ChartSource.Ticks;
using Mobile.Infrastructure.Server.Symbol;
using Mobile.Infrastructure.Server.Symbol.Quotes;

namespace Mobile.Infrastructure.Server.ChartSource;

/// <summary>
/// Keeps one chart source per symbol and frame period for as long as a token of it is held: the first token creates
/// and initializes the source, the last one given back disposes it. Live spot quotes go to the sources of their
/// symbol that build bars from quotes. Main thread only.
/// </summary>
[Export(InstanceKind.Singleton, typeof(IChartSourceRepository))]
public sealed class ChartSourceRepository : IChartSourceRepository
{
    private readonly IChartSourceFactory _chartSourceFactory;
    private readonly ISymbolRepository _symbolRepository;
    private readonly Dictionary<(string SymbolName, ChartFramePeriod FramePeriod), Entry> _sources = [];

    public ChartSourceRepository(IChartSourceFactory chartSourceFactory, ISymbolRepository symbolRepository,
        ISpotQuoteReceiveClient spotQuoteReceiveClient)
    {
        _chartSourceFactory = chartSourceFactory;
        _symbolRepository = symbolRepository;
        spotQuoteReceiveClient.QuoteReceived += OnQuoteReceived;
    }

    public async Task<IChartSourceToken> CreateToken(string symbolName, ChartFramePeriod framePeriod)
    {
        var key = (symbolName, framePeriod);
        if (!_sources.TryGetValue(key, out var entry))
        {
            var source = _chartSourceFactory.Create(symbolName, framePeriod);
            entry = new Entry(source);
            _sources.Add(key, entry);
            source.TokensRevoked += OnTokensRevoked;
            entry.Initialized = InitializeAsync(entry);
        }

        // The token is taken before waiting, so the source is not unloaded while it initializes.
        var token = entry.Source.CreateToken();
        await entry.Initialized;
        return token;
    }

    private async Task InitializeAsync(Entry entry)
    {
        await entry.Source.Initialize();
        var result = await _symbolRepository.GetSymbolModelByName(entry.Source.SymbolName, PublicCancellationToken.None);
        if (result.Succeed && result.SymbolModel != null)
        {
            entry.SymbolId = result.SymbolModel.Id;
        }
    }

    private void OnTokensRevoked(IChartSource source)
    {
        var key = (source.SymbolName, source.FramePeriod);
        if (source.HasActiveTokens || !_sources.TryGetValue(key, out var entry) || entry.Source != source)
        {
            return;
        }

        _sources.Remove(key);
        source.TokensRevoked -= OnTokensRevoked;
        source.Dispose();
    }

    private void OnQuoteReceived(ISpotQuote spotQuote)
    {
        if (spotQuote.Timestamp is not { } timestamp)
        {
            return;
        }

        var chartQuote = new ChartQuote(timestamp.ToDateTimeFromMilliseconds(), (double?)spotQuote.Bid, (double?)spotQuote.Ask);
        foreach (var entry in _sources.Values.Where(e => e.SymbolId == spotQuote.SymbolId).ToArray())
        {
            (entry.Source as ILiveQuoteListener)?.HandleLiveQuote(chartQuote);
        }
    }

    private sealed class Entry(IChartSource source)
    {
        public IChartSource Source { get; } = source;
        public Task Initialized { get; set; } = Task.CompletedTask;
        public long? SymbolId { get; set; }
    }
}
