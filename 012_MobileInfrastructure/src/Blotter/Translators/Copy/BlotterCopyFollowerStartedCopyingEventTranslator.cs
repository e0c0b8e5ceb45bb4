/*
 * Translates a follower-started-copying proto blotter item into a
 * CopyFollowerStartedCopyingBlotterItem. TranslateAsync waits for the linked-account repository,
 * then looks up the trader account by the provider's trader login. Next it converts the all-time
 * time-weighted ROI and gives it, together with the ROI list, to the ROI list translator. The item
 * is then assembled from envelope and payload fields.
 */
using Core.Protobuf.Blotter;
using Core.Protobuf.Common.Extensions;
using Core.Tools.Cancellation;
using Core.Tools.Time;
using Mobile.Domain.Blotter.Events;
using Mobile.Domain.Repositories.Account;
using Mobile.Infrastructure.Blotter.Translators.Extensions;

namespace Mobile.Infrastructure.Blotter.Translators.Copy;

public class BlotterCopyFollowerStartedCopyingEventTranslator : BlotterPayloadTranslatorBase<ProtoFollowerStartedCopyingItem>
{
    private readonly IBlotterRoiListTranslator _blotterRoiListTranslator;
    private readonly ILoginableLinkedAccountRepository _loginableLinkedAccountRepository;

    /// <summary>
    /// Proto item type handled here; DomainItemTypes holds the one domain type produced.
    /// </summary>
    public override ProtoBlotterItemType ProtoItemType { get; } =
        ProtoBlotterItemType.FollowerStartedCopyingItem;

    public override BlotterItemType[] DomainItemTypes { get; } =
    {
        BlotterItemType.CopyFollowerStartedCopying
    };

    public BlotterCopyFollowerStartedCopyingEventTranslator(
        ILoginableLinkedAccountRepository cloudCredentialsRepository,
        IBlotterRoiListTranslator blotterRoiListTranslator)
    {
        _loginableLinkedAccountRepository = cloudCredentialsRepository;
        _blotterRoiListTranslator = blotterRoiListTranslator;
    }

    protected override async Task<IBlotterItem> TranslateAsync(
        ProtoBlotterItem protoBlotterItem,
        ProtoFollowerStartedCopyingItem protoPayload,
        IPublicCancellationToken cancellationToken)
    {
        var traderAccount = await _loginableLinkedAccountRepository.GetTraderAccountAsync(
            protoPayload.ProviderTraderLogin, cancellationToken);
        // The same converted rate is passed to the ROI list translator and stored on the item, so
        // both use one percentage scale.
        var allTimeTwroiRate = protoPayload.AllTimeTWRoi.ToPercentFromServerPercent();
        var translatedRoi = await _blotterRoiListTranslator.Translate(protoPayload.Roi, allTimeTwroiRate, cancellationToken);

        // Timestamps are Unix milliseconds. InvestedAmount is converted through the payload's
        // ToMoneyWithPrecision, while the live total is converted from cents.
        return new CopyFollowerStartedCopyingBlotterItem(
            protoBlotterItem.ItemId,
            UnixTimeFormatHelper.GetDateTimeFromMilliseconds(protoBlotterItem.UtcItemTimestamp),
            protoBlotterItem.ItemType.ToString(),
            translatedRoi,
            allTimeTwroiRate,
            protoPayload.InvestmentCurrency,
            (int)protoPayload.DepositCurrencyDigits,
            protoPayload.StrategyProviderName,
            protoPayload.FollowerNickname,
            protoPayload.ToMoneyWithPrecision(protoPayload.InvestedAmount),
            protoPayload.TotalInvestmentLive.ToMoneyFromCents(),
            protoPayload.StrategyProviderId,
            BlotterEnvironmentTypeTranslator.Translate(protoPayload.FollowerEnvironment),
            traderAccount);
    }
}
