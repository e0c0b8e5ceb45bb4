/*
 * Translates a follower-added-funds proto blotter item into a CopyFollowerAddedFundsBlotterItem.
 * TranslateAsync first waits for the linked-account repository and looks up the trader account by
 * the provider's trader login. It then converts the all-time time-weighted ROI and hands it, with
 * the ROI list, to the ROI list translator. Finally it builds the item from the envelope and
 * payload fields.
 */
using Core.Protobuf.Blotter;
using Core.Protobuf.Common.Extensions;
using Core.Tools.Cancellation;
using Core.Tools.Time;
using Mobile.Domain.Blotter.Events;
using Mobile.Domain.Repositories.Account;
using Mobile.Infrastructure.Blotter.Translators.Extensions;

namespace Mobile.Infrastructure.Blotter.Translators.Copy;

public class BlotterCopyFollowerAddedFundsEventTranslator : BlotterPayloadTranslatorBase<ProtoFollowerAddedFundsItem>
{
    private readonly IBlotterRoiListTranslator _blotterRoiListTranslator;
    private readonly ILoginableLinkedAccountRepository _loginableLinkedAccountRepository;

    /// <summary>
    /// Proto item type this translator accepts; DomainItemTypes names the single domain type it
    /// produces.
    /// </summary>
    public override ProtoBlotterItemType ProtoItemType { get; } =
        ProtoBlotterItemType.FollowerAddedFundsItem;

    public override BlotterItemType[] DomainItemTypes { get; } =
    {
        BlotterItemType.CopyFollowerAddedFunds
    };

    public BlotterCopyFollowerAddedFundsEventTranslator(
        ILoginableLinkedAccountRepository cloudCredentialsRepository,
        IBlotterRoiListTranslator blotterRoiListTranslator)
    {
        _loginableLinkedAccountRepository = cloudCredentialsRepository;
        _blotterRoiListTranslator = blotterRoiListTranslator;
    }

    protected override async Task<IBlotterItem> TranslateAsync(
        ProtoBlotterItem protoBlotterItem,
        ProtoFollowerAddedFundsItem protoPayload,
        IPublicCancellationToken cancellationToken)
    {
        var traderAccount = await _loginableLinkedAccountRepository.GetTraderAccountAsync(
            protoPayload.ProviderTraderLogin, cancellationToken);
        // The converted rate is used twice, as input to the ROI list translation and as the item's
        // own all-time ROI, so both carry the same scale.
        var allTimeTwroiRate = protoPayload.AllTimeTWRoi.ToPercentFromServerPercent();
        var translatedRoi = await _blotterRoiListTranslator.Translate(protoPayload.Roi, allTimeTwroiRate, cancellationToken);

        // Timestamps arrive as Unix milliseconds. The added amount goes through the payload's
        // ToMoneyWithPrecision, while the running live total is converted from cents, so the two
        // amounts are scaled differently.
        return new CopyFollowerAddedFundsBlotterItem(
            protoBlotterItem.ItemId,
            UnixTimeFormatHelper.GetDateTimeFromMilliseconds(protoBlotterItem.UtcItemTimestamp),
            protoBlotterItem.ItemType.ToString(),
            translatedRoi,
            allTimeTwroiRate,
            protoPayload.InvestmentCurrency,
            (int)protoPayload.DepositCurrencyDigits,
            protoPayload.StrategyProviderName,
            protoPayload.FollowerNickname,
            protoPayload.ToMoneyWithPrecision(protoPayload.AdditionalInvestedAmount),
            protoPayload.TotalInvestmentLive.ToMoneyFromCents(),
            protoPayload.StrategyProviderId,
            BlotterEnvironmentTypeTranslator.Translate(protoPayload.FollowerEnvironment),
            traderAccount);
    }
}
