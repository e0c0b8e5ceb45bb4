/*
 * Creates deferred exchangers for an asset pair and passes its four injected services into a new
 * AutoSubscribingDeferExchangerContext for each exchanger. The context is built lazily through a
 * lambda that DeferExchanger invokes in its own constructor, so each exchanger gets its own
 * context. When either asset is null, it logs the pair and a developer error and returns a
 * VoidDeferExchanger instead of throwing.
 */
using Core.Container;
using Core.Tools.Application.Instrumentation.Log;
using Core.Tools.Extensions;
using Mobile.Domain.Application.Ready;
using Mobile.Domain.Repositories.Assets;
using Mobile.Domain.Symbols.Quotes;
using Mobile.Domain.Symbols.Exchangers.Defer;
using Mobile.Domain.Symbols.Exchangers.States;

namespace Mobile.Domain.Symbols.Exchangers;

[Export(InstanceKind.BoundLifetime, typeof(IDeferExchangerFactory))]
public class DeferExchangerFactory : IDeferExchangerFactory
{
    private static readonly ILogger _logger = LoggerFactory.GetClassLogger(nameof(DeferExchangerFactory));

    private readonly IAssetRepository _assetRepository;
    private readonly IExchangerAsyncManager _exchangerAsyncManager;
    private readonly ISpotQuoteSubscriptionManager _spotQuoteSubscriptionManager;
    private readonly ISystemReadyMonitor _systemReadyMonitor;

    public DeferExchangerFactory(IExchangerAsyncManager exchangerAsyncManager,
        IAssetRepository assetRepository,
        ISpotQuoteSubscriptionManager spotQuoteSubscriptionManager,
        ISystemReadyMonitor systemReadyMonitor)
    {
        _exchangerAsyncManager = exchangerAsyncManager;
        _assetRepository = assetRepository;
        _spotQuoteSubscriptionManager = spotQuoteSubscriptionManager;
        _systemReadyMonitor = systemReadyMonitor;
    }

    public IDeferExchanger CreateExchanger(IAsset fromAsset, IAsset toAsset)
    {
        if (ArgumentsAreValid(fromAsset, toAsset))
            return new DeferExchanger(() => new AutoSubscribingDeferExchangerContext(fromAsset,
                toAsset,
                _exchangerAsyncManager,
                _systemReadyMonitor,
                _assetRepository,
                _spotQuoteSubscriptionManager));

        return new VoidDeferExchanger();
    }

    private bool ArgumentsAreValid(IAsset fromAsset, IAsset toAsset)
    {
        if (fromAsset is not null && toAsset is not null)
            return true;

        // Because of the null-conditional, a null asset prints as empty text, while an asset whose
        // Name is null prints as <NULL>.
        _logger.Info($"fromAsset: {fromAsset?.Name.ToStringOrNullValue("<NULL>")}, toAsset: {toAsset?.Name.ToStringOrNullValue("<NULL>")}");
        _logger.DevError("XT-10320: cannot exchange null Asset");
        return false;
    }
}
