/*
 * Converts a strategy-provider-removed entry from the protobuf blotter feed into a
 * CopyStrategyRemovedBlotterItem. TranslateAsync resolves the trader account through the
 * linked-account repository's GetTraderAccountAsync. It then awaits IProtoProviderItemTranslator
 * with the payload and that account to get the event info. It adds the envelope's id, millisecond
 * timestamp converted by UnixTimeFormatHelper, and enum type name.
 */
using Core.Protobuf.Blotter;
using Core.Tools.Cancellation;
using Core.Tools.Time;
using Mobile.Domain.Blotter.Events;
using Mobile.Domain.Repositories.Account;
using Mobile.Infrastructure.Blotter.Translators.Extensions;

namespace Mobile.Infrastructure.Blotter.Translators.Copy;

public sealed class BlotterCopyStrategyProviderRemovedEventTranslator : BlotterPayloadTranslatorBase<ProtoProviderItem>
{
    private readonly ILoginableLinkedAccountRepository _loginableLinkedAccountRepository;
    private readonly IProtoProviderItemTranslator _protoProviderItemTranslator;

    public BlotterCopyStrategyProviderRemovedEventTranslator(
        ILoginableLinkedAccountRepository cloudCredentialsRepository,
        IProtoProviderItemTranslator protoProviderItemTranslator)
    {
        _loginableLinkedAccountRepository = cloudCredentialsRepository;
        _protoProviderItemTranslator = protoProviderItemTranslator;
    }

    public override ProtoBlotterItemType ProtoItemType => ProtoBlotterItemType.StrategyProviderRemovedItem;

    /// <summary>
    /// Created once per instance by the initializer and returned on each read.
    /// </summary>
    public override BlotterItemType[] DomainItemTypes { get; } = [BlotterItemType.CopyStrategyRemoved];

    protected override async Task<IBlotterItem> TranslateAsync(
        ProtoBlotterItem protoBlotterItem,
        ProtoProviderItem protoPayload,
        IPublicCancellationToken cancellationToken)
    {
        // Must complete before the provider-item translation, which takes the account as an
        // argument.
        var traderAccount = await _loginableLinkedAccountRepository.GetTraderAccountAsync(
            protoPayload.TraderLogin,
            cancellationToken);
        // Every payload field reaches the item through this result rather than being mapped here.
        var strategyEventInfo = await _protoProviderItemTranslator.Translate(protoPayload, traderAccount, cancellationToken);

        // Shares its payload type ProtoProviderItem with the created and changed translators; only
        // the item types and result class tell them apart.
        return new CopyStrategyRemovedBlotterItem(
            dynamicAndNotUniqueId: protoBlotterItem.ItemId,
            utcItemTime: UnixTimeFormatHelper.GetDateTimeFromMilliseconds(protoBlotterItem.UtcItemTimestamp),
            analyticItemType: protoBlotterItem.ItemType.ToString(),
            eventInfo: strategyEventInfo);
    }
}
