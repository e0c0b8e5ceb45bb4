/*
 * Builds margin value sources for the container. The repository, deferred-event factory, profit
 * factory and account-info repository are injected once and shared by every source, while the
 * symbol, stop-loss and size contexts come with each call. Each Create returns a new source that
 * subscribes to these contexts in its constructor, so the caller owns it and disposes it to
 * release those subscriptions.
 */
using Core.Container;
using Core.Tools.Timers.DeferredEvent;
using Mobile.Domain.Account;
using Mobile.Domain.Context;
using Mobile.Domain.Trade;
using Mobile.Domain.ValueSources;

namespace Mobile.ViewModels.ValueSources.Profit;

[Export(typeof(IExpectedMarginInDepositAssetValueSourceFactory))]
public class ExpectedMarginInDepositAssetValueSourceFactory : IExpectedMarginInDepositAssetValueSourceFactory
{
    private readonly IDeferredEventsFactory _deferredEventsFactory;

    private readonly IExpectedMarginRepository _expectedMarginRepository;

    private readonly IProfitValuesFactory _profitValuesFactory;

    private readonly ITradingAccountInfoRepository _tradingAccountInfoRepository;

    public ExpectedMarginInDepositAssetValueSourceFactory(IExpectedMarginRepository expectedMarginRepository, IDeferredEventsFactory deferredEventFactory, IProfitValuesFactory profitValuesFactory, ITradingAccountInfoRepository tradingAccountInfoRepository)
    {
        _expectedMarginRepository = expectedMarginRepository;
        _deferredEventsFactory = deferredEventFactory;
        _profitValuesFactory = profitValuesFactory;
        _tradingAccountInfoRepository = tradingAccountInfoRepository;
    }

    public IValueSourcePerDependency<ExpectedMargin?> Create(ISymbolContext symbolContext, IStopLossContext stopLossContext, ISizeContext sizeContext)
    {
        // The arguments are passed in the order the source's constructor expects, which puts
        // account info first.
        return new ExpectedMarginInDepositAssetValueSource(_tradingAccountInfoRepository, symbolContext, sizeContext, _expectedMarginRepository, _deferredEventsFactory, stopLossContext, _profitValuesFactory);
    }
}
