/*
 * Creates preset size sources for stakes, lots or units, and is exported as a single instance per
 * owner. It holds the shared account, margin, exchanger and cancellation services. For each
 * request it builds a new PredefinedSizesSource around a fresh PredefinedSizesFactory that is
 * paired with the matching strategy. Every source it returns subscribes to events on these shared
 * services in its constructor, so each one has to be disposed to detach again.
 */
using Core.Container;
using Mobile.Domain.Account;
using Mobile.Domain.Symbols;
using Mobile.Domain.Context;
using Mobile.ViewModels.Controls.SizeControl.StakeControl;
using Mobile.ViewModels.Controls.SizeControl.LotsControl;
using Mobile.ViewModels.Controls.SizeControl.UnitsControl;
using Mobile.Domain.Exchangers;
using Core.Tools.Cancellation;

namespace Mobile.ViewModels.Controls.SizeControl.PredefinedSizes;

[Export(InstanceKind.SingleInstancePerOwner, typeof(IPredefinedSizesSourceFactory))]
public class PredefinedSizesSourceFactory : IPredefinedSizesSourceFactory
{
    private readonly IAccountCalculatedInfoProvider _accountCalculatedInfoProvider;
    private readonly IDepositDeferExchangerFactory _depositDeferExchangerFactory;
    private readonly IMarginEnoughService _marginEnoughService;
    /// <summary>
    /// Not used here directly; it is handed to each PredefinedSizesFactory, which calls it with the
    /// strategy's constraints to get a validator.
    /// </summary>
    private readonly Func<ISizeConstraints, IPredefinedSizeValidator> _predefinedSizeValidatorFactory;
    private readonly IPrivateCancellationTokenFactory _privateCancellationTokenFactory;
    private readonly ITradingAccountInfoRepository _tradingAccountInfoRepository;

    public PredefinedSizesSourceFactory(Func<ISizeConstraints, IPredefinedSizeValidator> predefinedSizeValidatorFactory,
        IMarginEnoughService marginEnoughService,
        IPrivateCancellationTokenFactory privateCancellationTokenFactory,
        IDepositDeferExchangerFactory depositDeferExchangerFactory,
        IAccountCalculatedInfoProvider accountCalculatedInfoProvider,
        ITradingAccountInfoRepository tradingAccountInfoRepository)
    {
        _predefinedSizeValidatorFactory = predefinedSizeValidatorFactory;
        _marginEnoughService = marginEnoughService;

        _privateCancellationTokenFactory = privateCancellationTokenFactory;
        _depositDeferExchangerFactory = depositDeferExchangerFactory;

        _accountCalculatedInfoProvider = accountCalculatedInfoProvider;
        _tradingAccountInfoRepository = tradingAccountInfoRepository;
    }

    /// <summary>
    /// Every call creates a new strategy and a new source, so two callers with the same symbol
    /// context do not share cached items.
    /// </summary>
    public IPredefinedSizesSource CreatePredefinedStakesSource(ISymbolContext symbolContext)
    {
        return CreateSizeSourceFromStrategy(new PredefinedStakesFactoryStrategy(), symbolContext);
    }

    public IPredefinedSizesSource CreatePredefinedLotsSource(ISymbolContext symbolContext)
    {
        return CreateSizeSourceFromStrategy(new PredefinedLotsFactoryStrategy(), symbolContext);
    }

    public IPredefinedSizesSource CreatePredefinedUnitsSource(ISymbolContext symbolContext)
    {
        return CreateSizeSourceFromStrategy(new PredefinedUnitsFactoryStrategy(), symbolContext);
    }

    /// <summary>
    /// The cancellation token factory is passed on rather than a token, so each source creates and
    /// cancels its own token independently.
    /// </summary>
    private IPredefinedSizesSource CreateSizeSourceFromStrategy(IPredefinedSizeFactoryStrategy strategy,
        ISymbolContext symbolContext)
    {
        return new PredefinedSizesSource(symbolContext, new PredefinedSizesFactory(strategy, _predefinedSizeValidatorFactory),
            _marginEnoughService,
            _privateCancellationTokenFactory, _depositDeferExchangerFactory, _accountCalculatedInfoProvider, _tradingAccountInfoRepository);
    }
}
