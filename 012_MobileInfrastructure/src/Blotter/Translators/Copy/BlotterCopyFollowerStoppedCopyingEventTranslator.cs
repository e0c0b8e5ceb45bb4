/*
 * Translates a follower-stopped-copying proto blotter item into a
 * CopyFollowerStoppedCopyingBlotterItem. TranslateAsync waits for the linked-account repository
 * and finds the trader account by the provider's trader login. It then converts the all-time
 * time-weighted ROI and passes it with the ROI list to the ROI list translator. Unlike the other
 * copy events, the item carries no investment currency, digits or event amount.
 */
using Core.Protobuf.Blotter;
using Core.Protobuf.Common.Extensions;
using Core.Tools.Cancellation;
using Core.Tools.Time;
using Mobile.Domain.Blotter.Events;
using Mobile.Domain.Repositories.Account;
using Mobile.Infrastructure.Blotter.Translators.Extensions;

namespace Mobile.Infrastructure.Blotter.Translators.Copy;

public class BlotterCopyFollowerStoppedCopyingEventTranslator : BlotterPayloadTranslatorBase<ProtoFollowerStoppedCopyingItem>
{
    private readonly IBlotterRoiListTranslator _blotterRoiListTranslator;
    private readonly ILoginableLinkedAccountRepository _loginableLinkedAccountRepository;

    /// <summary>
    /// Proto item type this translator accepts; DomainItemTypes names the single domain type.
    /// </summary>
    public override ProtoBlotterItemType ProtoItemType { get; } =
        ProtoBlotterItemType.FollowerStoppedCopyingItem;

    public override BlotterItemType[] DomainItemTypes { get; } =
    {
        BlotterItemType.CopyFollowerStoppedCopying
    };

    public BlotterCopyFollowerStoppedCopyingEventTranslator(
        ILoginableLinkedAccountRepository cloudCredentialsRepository,
        IBlotterRoiListTranslator blotterRoiListTranslator)
    {
        _loginableLinkedAccountRepository = cloudCredentialsRepository;
        _blotterRoiListTranslator = blotterRoiListTranslator;
    }

    protected override async Task<IBlotterItem> TranslateAsync(
        ProtoBlotterItem protoBlotterItem,
        ProtoFollowerStoppedCopyingItem protoPayload,
        IPublicCancellationToken cancellationToken)
    {
        var traderAccount = await _loginableLinkedAccountRepository.GetTraderAccountAsync(
            protoPayload.ProviderTraderLogin, cancellationToken);
        // The converted rate feeds the ROI list translation and is also stored on the item, so
        // both share one scale.
        var allTimeTwroiRate = protoPayload.AllTimeTWRoi.ToPercentFromServerPercent();
        var translatedRoi = await _blotterRoiListTranslator.Translate(protoPayload.Roi, allTimeTwroiRate, cancellationToken);

        // The envelope timestamp is Unix milliseconds; the only money value is the live total,
        // converted from cents.
        return new CopyFollowerStoppedCopyingBlotterItem(
            protoBlotterItem.ItemId,
            UnixTimeFormatHelper.GetDateTimeFromMilliseconds(protoBlotterItem.UtcItemTimestamp),
            protoBlotterItem.ItemType.ToString(),
            translatedRoi,
            allTimeTwroiRate,
            protoPayload.StrategyProviderName,
            protoPayload.FollowerNickname,
            protoPayload.TotalInvestmentLive.ToMoneyFromCents(),
            protoPayload.StrategyProviderId,
            BlotterEnvironmentTypeTranslator.Translate(protoPayload.FollowerEnvironment),
            traderAccount);
    }
}
