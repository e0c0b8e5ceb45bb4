/*
 * Converts a strategy-provider-created entry from the protobuf blotter feed into a
 * CopyStrategyCreatedBlotterItem. TranslateAsync resolves the trader account via the
 * linked-account repository's GetTraderAccountAsync and passes it, with the payload, to
 * IProtoProviderItemTranslator. That translator builds the event info. The envelope supplies the
 * id, the timestamp converted through UnixTimeFormatHelper, and the type name.
 */
using Core.Protobuf.Blotter;
using Core.Tools.Cancellation;
using Core.Tools.Time;
using Mobile.Domain.Blotter.Events;
using Mobile.Domain.Repositories.Account;
using Mobile.Infrastructure.Blotter.Translators.Extensions;

namespace Mobile.Infrastructure.Blotter.Translators.Copy;

public sealed class BlotterCopyStrategyProviderCreatedEventTranslator : BlotterPayloadTranslatorBase<ProtoProviderItem>
{
    private readonly ILoginableLinkedAccountRepository _loginableLinkedAccountRepository;
    private readonly IProtoProviderItemTranslator _protoProviderItemTranslator;

    public BlotterCopyStrategyProviderCreatedEventTranslator(
        ILoginableLinkedAccountRepository cloudCredentialsRepository,
        IProtoProviderItemTranslator protoProviderItemTranslator)
    {
        _loginableLinkedAccountRepository = cloudCredentialsRepository;
        _protoProviderItemTranslator = protoProviderItemTranslator;
    }

    public override ProtoBlotterItemType ProtoItemType => ProtoBlotterItemType.StrategyProviderCreatedItem;

    /// <summary>
    /// Initialized once per instance, so every read returns the same array.
    /// </summary>
    public override BlotterItemType[] DomainItemTypes { get; } = [BlotterItemType.CopyStrategyCreated];

    protected override async Task<IBlotterItem> TranslateAsync(
        ProtoBlotterItem protoBlotterItem,
        ProtoProviderItem protoPayload,
        IPublicCancellationToken cancellationToken)
    {
        // Awaited before the translation call because the account is one of its inputs.
        var traderAccount = await _loginableLinkedAccountRepository.GetTraderAccountAsync(
            protoPayload.TraderLogin,
            cancellationToken);
        // The payload's own fields are not read here; they enter the item only through this
        // result.
        var strategyEventInfo = await _protoProviderItemTranslator.Translate(protoPayload, traderAccount, cancellationToken);

        // The body matches the changed and removed translators. Only ProtoItemType,
        // DomainItemTypes and the constructed class differ.
        return new CopyStrategyCreatedBlotterItem(
            dynamicAndNotUniqueId: protoBlotterItem.ItemId,
            utcItemTime: UnixTimeFormatHelper.GetDateTimeFromMilliseconds(protoBlotterItem.UtcItemTimestamp),
            analyticItemType: protoBlotterItem.ItemType.ToString(),
            eventInfo: strategyEventInfo);
    }
}
