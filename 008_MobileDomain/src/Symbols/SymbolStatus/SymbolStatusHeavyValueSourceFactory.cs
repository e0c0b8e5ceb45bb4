/*
 * Holds the shared dependencies and builds a new SymbolStatusHeavyValueSource for a symbol on each
 * Create call, with no caching of its own. Sharing per symbol is left to the optimized factory's
 * reference counter, which uses Create as its creator.
 */
using Core.Container;
using Mobile.Domain.Account;
using Mobile.Domain.Application.Configuration;
using Mobile.Domain.Symbols.SymbolStatus.Factories;
using Mobile.Domain.Symbols.TradingSessions;
using Mobile.Domain.ValueSources;

namespace Mobile.Domain.Symbols.SymbolStatus;

[Export(typeof(ISymbolStatusHeavyValueSourceFactory))]
public sealed class SymbolStatusHeavyValueSourceFactory : ISymbolStatusHeavyValueSourceFactory
{
    private readonly IBuildConfiguration _buildConfiguration;
    private readonly ISymbolStatusFactory _symbolStatusFactory;
    private readonly ISymbolTradingSessionValueSourceFactory _symbolTradingSessionValueSourceFactory;
    private readonly ITradingAccountInfoRepository _tradingAccountInfoRepository;

    public SymbolStatusHeavyValueSourceFactory(
        ISymbolTradingSessionValueSourceFactory symbolTradingSessionValueSourceFactory,
        ISymbolStatusFactory symbolStatusFactory,
        ITradingAccountInfoRepository tradingAccountInfoRepository,
        IBuildConfiguration buildConfiguration)
    {
        _symbolTradingSessionValueSourceFactory = symbolTradingSessionValueSourceFactory;
        _symbolStatusFactory = symbolStatusFactory;
        _tradingAccountInfoRepository = tradingAccountInfoRepository;
        _buildConfiguration = buildConfiguration;
    }

    /// <summary>
    /// Each call returns a new source that subscribes to symbol and account events at once, and
    /// those listeners stay attached until the source is disposed.
    /// </summary>
    public IValueSourcePerDependency<ISymbolStatus> Create(ISymbol symbolModel)
    {
        return new SymbolStatusHeavyValueSource(
            symbolModel,
            _symbolTradingSessionValueSourceFactory,
            _symbolStatusFactory,
            _tradingAccountInfoRepository,
            _buildConfiguration);
    }
}
