using Core.Container;
using Core.Protobuf.Blotter;
using Core.Tools.Application.Instrumentation.Log;
using Core.Tools.Extensions;
using Mobile.Domain.Blotter.Events;
using Mobile.Domain.Repositories.Account;
using Mobile.Domain.Symbols;
using Mobile.Infrastructure.Blotter.Translators.BrokerMessages;
using Mobile.Infrastructure.Blotter.Translators.Copy;
using Mobile.Infrastructure.Blotter.Translators.News;
using Mobile.Infrastructure.Blotter.Translators.Trade;
using Mobile.Infrastructure.Server.Trading.Signals.TradingCentral;
using Mobile.Infrastructure.Server.Translators;
using Mobile.Infrastructure.Translators;

namespace Mobile.Infrastructure.Blotter.Translators;

[InstancePerApplication]
[Export(typeof(IBlotterTranslatorsMap))]
public sealed class BlotterTranslatorsMap
    : IBlotterTranslatorsMap
{
    /// <summary>
    /// Each ProtoItemType may appear at most once here. A second translator for the same proto type
    /// makes SingleOrDefault in GetTranslator throw InvalidOperationException.
    /// </summary>
    private readonly IBlotterPayloadTranslator[] _translatorsCopy;

    public BlotterTranslatorsMap(
        ISymbolRepository symbolRepository,
        IAutochartistTranslator autochartistTranslator,
        ITradingCentralTargetsTranslator tradingCentralTargetsTranslator,
        INewsTranslator newsTranslator,
        ILoginableLinkedAccountRepository loginableLinkedAccountRepository,
        IGetTraderAccountService getTraderAccountService,
        IBlotterRoiListTranslator blotterRoiListTranslator,
        IProtoProviderItemTranslator protoProviderItemTranslator)
    {
        // Array order does not change GetTranslator's result, but it sets the order of proto types
        // returned by ToProtoTypes for a domain type served by several translators.
        _translatorsCopy =
        [
            new BlotterAccountCreatedEventTranslator(),
            new BlotterAutochartistEventTranslator(autochartistTranslator, symbolRepository),
            new BlotterCryptoNewsItemTranslator(),
            new BlotterEconomicNewsItemTranslator(), 
            new BlotterTargetBlotterItemTranslator(tradingCentralTargetsTranslator, symbolRepository),
            new BlotterEconomicCalendarEventTranslator(newsTranslator),
            new BlotterLoginEventTranslator(),
            
            new BlotterPositionModifiedVolumeIncreasedEventTranslator(loginableLinkedAccountRepository),
            new BlotterPositionModifiedVolumeDecreasedEventTranslator(loginableLinkedAccountRepository),
            new BlotterPositionModifiedReversedEventTranslator(loginableLinkedAccountRepository),
            new BlotterPositionModifiedByStopOutEventTranslator(loginableLinkedAccountRepository),
            new BlotterDepositEventTranslator(loginableLinkedAccountRepository),
            new BlotterWithdrawalEventTranslator(loginableLinkedAccountRepository),
            new BlotterPositionClosedByUserEventTranslator(loginableLinkedAccountRepository),
            new BlotterPositionClosedByStopOutEventTranslator(loginableLinkedAccountRepository),
            new BlotterPositionClosedByProtectionEventTranslator(loginableLinkedAccountRepository),
            
            new BlotterCopyReceivedCommissionsEventTranslator(getTraderAccountService),
            new BlotterCopyPaidCommissionsEventTranslator(getTraderAccountService),
            new BlotterCopyFollowingStartedEventTranslator(getTraderAccountService, blotterRoiListTranslator),
            new BlotterCopyFollowingStoppedEventTranslator(getTraderAccountService, blotterRoiListTranslator),
            new BlotterCopyFollowingCreatedEventTranslator(getTraderAccountService),
            new BlotterCopyFollowingStrategyProviderRemovedEventTranslator(getTraderAccountService, blotterRoiListTranslator),
            new BlotterCopyFollowingStrategyProviderResumedEventTranslator(getTraderAccountService, blotterRoiListTranslator),
            new BlotterCopyFollowingStrategyProviderStoppedEventTranslator(getTraderAccountService, blotterRoiListTranslator),
            new BlotterCopyFollowerAddedFundsEventTranslator(loginableLinkedAccountRepository, blotterRoiListTranslator),
            new BlotterCopyFollowerCreatedCopyingEventTranslator(loginableLinkedAccountRepository, blotterRoiListTranslator),
            new BlotterCopyFollowerStartedCopyingEventTranslator(loginableLinkedAccountRepository, blotterRoiListTranslator),
            new BlotterCopyFollowerStoppedCopyingEventTranslator(loginableLinkedAccountRepository, blotterRoiListTranslator),
            new BlotterCopyFollowerWithdrewFundsEventTranslator(loginableLinkedAccountRepository, blotterRoiListTranslator),
            new BlotterCopyStrategyProviderChangedEventTranslator(loginableLinkedAccountRepository, protoProviderItemTranslator),
            new BlotterCopyStrategyProviderCreatedEventTranslator(loginableLinkedAccountRepository, protoProviderItemTranslator),
            new BlotterCopyStrategyProviderRemovedEventTranslator(loginableLinkedAccountRepository, protoProviderItemTranslator),
            new BlotterCopyStrategyProviderStartedEventTranslator(loginableLinkedAccountRepository, protoProviderItemTranslator),
            new BlotterCopyStrategyProviderStoppedEventTranslator(loginableLinkedAccountRepository, protoProviderItemTranslator),
            
            new BlotterMarketOrderFilledEventTranslator(loginableLinkedAccountRepository),
            new BlotterPendingOrderFilledEventTranslator(loginableLinkedAccountRepository),
            new BlotterOrderRejectedEventTranslator(loginableLinkedAccountRepository),
            
            new BlotterBrokerMessageEventTranslator(symbolRepository)
        ];
    }

    /// <summary>
    /// Returns null after a warning when no translator matches; callers must handle that null.
    /// </summary>
    public IBlotterPayloadTranslator? GetTranslator(ProtoBlotterItemType protoBlotterItemType)
    {
        var foundTranslatorItem = _translatorsCopy
            .SingleOrDefault(x => x.ProtoItemType == protoBlotterItemType);
        if (foundTranslatorItem is null)
        {
            _logger.Warn($"Unknown {nameof(ProtoBlotterItemType)}: {protoBlotterItemType}");
        }
        return foundTranslatorItem;
    }

    /// <summary>
    /// Example: [TargetItem, an unmapped type] gives one warning for the unmapped type, which
    /// ExceptNull removes, and yields [TargetBlotterItem.BlotterItemType]. Distinct collapses
    /// domain types that several translators declare.
    /// </summary>
    public IReadOnlyList<BlotterItemType> ToDomainTypes(IEnumerable<ProtoBlotterItemType> protoBlotterItemTypes)
    {
        var types = protoBlotterItemTypes
            .Select(GetTranslator)
            .ExceptNull()
            .SelectMany(translator => translator.DomainItemTypes)
            .Distinct()
            .ToArray();
        
        return types;
    }

    /// <summary>
    /// Null both when the proto type is unknown and when the matching translator exposes a null
    /// ProtoPayloadType.
    /// </summary>
    public Type? GetProtoPayloadType(ProtoBlotterItemType protoBlotterItemType)
    {
        var translator = GetTranslator(protoBlotterItemType);
        return translator?.ProtoPayloadType;
    }
    
    /// <summary>
    /// Example: [Withdrawal] yields [WithdrawalItem] through BlotterWithdrawalEventTranslator. A
    /// domain type declared by several translators contributes each of their proto types, and
    /// Distinct removes repeats across inputs.
    /// </summary>
    public IReadOnlyList<ProtoBlotterItemType> ToProtoTypes(IEnumerable<BlotterItemType> domainBlotterItemTypes)
    {
        var protoTypes = domainBlotterItemTypes
            .SelectMany(GetProtoTypesFromTranslators)
            .Distinct()
            .ToArray();
        
        return protoTypes;
    }

    /// <summary>
    /// ToArray materializes the matches, so the emptiness check and the returned projection use the
    /// same single scan. An unmatched domain type logs a warning and contributes an empty sequence.
    /// </summary>
    private IEnumerable<ProtoBlotterItemType> GetProtoTypesFromTranslators(BlotterItemType blotterItemType)
    {
        var foundTranslatorItems = _translatorsCopy
            .Where(x => x.DomainItemTypes.Contains(blotterItemType))
            .ToArray();

        if (foundTranslatorItems.IsEmpty())
        {
            _logger.Warn($"No translators for {nameof(BlotterItemType)}: [{blotterItemType}]");
        }

        return foundTranslatorItems
            .Select(t => t.ProtoItemType);
    }

    private static readonly ILogger _logger = LoggerFactory.GetClassLogger(nameof(BlotterTranslatorsMap));
}
