/*
 * Converts a strategy-provider-changed entry from the protobuf blotter feed into a
 * CopyStrategyChangedBlotterItem. TranslateAsync first resolves the trader account through the
 * linked-account repository's GetTraderAccountAsync. It then hands the payload and that account to
 * IProtoProviderItemTranslator, which builds the event info. Only the envelope's id, timestamp and
 * type name are read here directly.
 */
using Core.Protobuf.Blotter;
using Core.Tools.Cancellation;
using Core.Tools.Time;
using Mobile.Domain.Blotter.Events;
using Mobile.Domain.Repositories.Account;
using Mobile.Infrastructure.Blotter.Translators.Extensions;

namespace Mobile.Infrastructure.Blotter.Translators.Copy;

public sealed class BlotterCopyStrategyProviderChangedEventTranslator : BlotterPayloadTranslatorBase<ProtoProviderItem>
{
    private readonly ILoginableLinkedAccountRepository _loginableLinkedAccountRepository;
    private readonly IProtoProviderItemTranslator _protoProviderItemTranslator;

    public BlotterCopyStrategyProviderChangedEventTranslator(
        ILoginableLinkedAccountRepository cloudCredentialsRepository,
        IProtoProviderItemTranslator protoProviderItemTranslator)
    {
        _loginableLinkedAccountRepository = cloudCredentialsRepository;
        _protoProviderItemTranslator = protoProviderItemTranslator;
    }

    public override ProtoBlotterItemType ProtoItemType => ProtoBlotterItemType.StrategyProviderChangedItem;

    /// <summary>
    /// The property initializer creates this array once per instance.
    /// </summary>
    public override BlotterItemType[] DomainItemTypes { get; } = [BlotterItemType.CopyStrategyChanged];

    protected override async Task<IBlotterItem> TranslateAsync(
        ProtoBlotterItem protoBlotterItem,
        ProtoProviderItem protoPayload,
        IPublicCancellationToken cancellationToken)
    {
        // The account must be resolved first, because the provider-item translator below takes it
        // as an argument.
        var traderAccount = await _loginableLinkedAccountRepository.GetTraderAccountAsync(
            protoPayload.TraderLogin,
            cancellationToken);
        // All payload fields reach the item only through this translator's result.
        var strategyEventInfo = await _protoProviderItemTranslator.Translate(protoPayload, traderAccount, cancellationToken);

        // The payload type ProtoProviderItem is the same as in the created and removed
        // translators; only ProtoItemType and the item class differ.
        return new CopyStrategyChangedBlotterItem(
            dynamicAndNotUniqueId: protoBlotterItem.ItemId,
            utcItemTime: UnixTimeFormatHelper.GetDateTimeFromMilliseconds(protoBlotterItem.UtcItemTimestamp),
            analyticItemType: protoBlotterItem.ItemType.ToString(),
            eventInfo: strategyEventInfo);
    }
}
