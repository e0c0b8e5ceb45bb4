/*
 * Recomputes a SymbolStatus for one symbol from the symbol model, the trading account info, the
 * build configuration and a market-open value source that it creates itself. The constructor
 * subscribes to symbol updates, account rights or risk changes, quote changes and market-open
 * invalidation, and each of these calls Invalidate. Quote changes do so only when the ask or bid
 * received flag flips. CalculateValue reads every input fresh, and Dispose detaches all of these
 * and disposes the market-open source.
 */
using Mobile.Domain.Account;
using Mobile.Domain.Application.Configuration;
using Mobile.Domain.Listeners;
using Mobile.Domain.Symbols.Quotes;
using Mobile.Domain.Symbols.SymbolStatus.Factories;
using Mobile.Domain.Symbols.TradingSessions;
using Mobile.Domain.ValueSources;

namespace Mobile.Domain.Symbols.SymbolStatus;

public sealed class SymbolStatusHeavyValueSource : ValueSourcePerDependency<ISymbolStatus>, IUpdatedEventListener, ITradingAccountInfoAccessRightsAndRiskListener, IQuotesChangedListener
{
    private readonly IBuildConfiguration _buildConfiguration;
    private readonly IValueSourcePerDependency<bool?> _isMarketOpenValueSource;
    private readonly ISymbol _symbolModel;
    private readonly ISymbolStatusFactory _symbolStatusFactory;
    private readonly ITradingAccountInfoRepository _tradingAccountInfoRepository;
    /// <summary>
    /// Last seen received flags. Both start false, so the first quote that sets either one triggers
    /// a recompute.
    /// </summary>
    private bool _isAskReceived;
    private bool _isBidReceived;

    public SymbolStatusHeavyValueSource(
        ISymbol symbolModel,
        ISymbolTradingSessionValueSourceFactory symbolTradingSessionValueSourceFactory,
        ISymbolStatusFactory symbolStatusFactory,
        ITradingAccountInfoRepository tradingAccountInfoRepository,
        IBuildConfiguration buildConfiguration)
    {
        _symbolModel = symbolModel;
        _symbolStatusFactory = symbolStatusFactory;
        _tradingAccountInfoRepository = tradingAccountInfoRepository;
        _buildConfiguration = buildConfiguration;

        _isMarketOpenValueSource = symbolTradingSessionValueSourceFactory.CreateValueSource(_symbolModel);
        _isMarketOpenValueSource.Invalidated += OnMarketOpenValueSourceChanged;

        _symbolModel.UpdatedEvent.AddListener(this);
        _tradingAccountInfoRepository.TradingAccountInfo.AccessRightsOrRiskChanged.AddListener(this);
        _symbolModel.QuotesChangedEvent.AddListener(this);
    }

    public void OnQuotesChanged(IQuoteChangedFlags newQuotes)
    {
        // Ordinary price ticks after both sides are received leave the flags unchanged and return
        // here without invalidating.
        if (_symbolModel.IsAskReceived == _isAskReceived && _symbolModel.IsBidReceived == _isBidReceived)
        {
            return;
        }

        _isAskReceived = _symbolModel.IsAskReceived;
        _isBidReceived = _symbolModel.IsBidReceived;

        Invalidate();
    }

    public void AccessRightsChanged() => Invalidate();
    public void IsLimitedRiskChanged() => Invalidate();
    public void OnUpdated() => Invalidate();
    private void OnMarketOpenValueSourceChanged() => Invalidate();

    protected override ISymbolStatus CalculateValue()
    {
        // Inputs come live from the model, not from the cached flags above, and their order must
        // match the SymbolStatusParams constructor.
        var symbolStatusParams = new SymbolStatusParams(
            _tradingAccountInfoRepository.TradingAccountInfo.AccessRights,
            _isMarketOpenValueSource.Value,
            _tradingAccountInfoRepository.TradingAccountInfo.IsLimitedRisk,
            _buildConfiguration.IgnoreTradingAccountAccessRightsForSymbolStatus,
            _symbolModel.IsAskReceived,
            _symbolModel.IsBidReceived,
            _symbolModel.IsShortSellingEnabled,
            _symbolModel.IsGuaranteedStopLossAllowed,
            _symbolModel.TradingMode,
            _symbolModel.SubscribeForQuotes,
            _symbolModel.IsEnabled);

        return _symbolStatusFactory.Create(symbolStatusParams);
    }

    public override void Dispose()
    {
        _symbolModel.UpdatedEvent.RemoveListener(this);
        _symbolModel.QuotesChangedEvent.RemoveListener(this);
        _isMarketOpenValueSource.Invalidated -= OnMarketOpenValueSourceChanged;
        _tradingAccountInfoRepository.TradingAccountInfo.AccessRightsOrRiskChanged.RemoveListener(this);
        // The market-open source was created in the constructor, so it is disposed here, after its
        // handler has been removed.
        _isMarketOpenValueSource.Dispose();
        base.Dispose();
    }
}
