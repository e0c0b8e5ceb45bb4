/*
 * Maps a ProtoProviderItem and an already resolved trader account into a CopyStrategyEventInfo.
 * Percentages are converted from the server's percent form, and money amounts are converted from
 * cents or with the item's precision.
 */
using Core.Container;
using Core.Protobuf.Blotter;
using Core.Tools.Cancellation;
using Mobile.Domain.Blotter.Events;
using Mobile.Domain.CId.Account;
using System.Threading.Tasks;
using static Core.Protobuf.Common.Extensions.ProtoMoneyDigitsExtensions;
using static Core.Protobuf.Common.Extensions.ProtoMoneyToLongExtensions;
using static Core.Protobuf.Common.Extensions.ProtoServerValueExtensions;

namespace Mobile.Infrastructure.Blotter.Translators
{
    [Export(InstanceKind.Singleton, typeof(IProtoProviderItemTranslator))]
    public sealed class ProtoProviderItemTranslator(IBlotterRoiListTranslator blotterRoiListTranslator) : IProtoProviderItemTranslator
    {
        public async Task<ICopyStrategyEventInfo> Translate(ProtoProviderItem protoProviderItem,
            ICIdTraderAccount cIdTraderAccount, IPublicCancellationToken cancellationToken)
        {
            // The all-time rate is converted once and used twice: it is passed to the ROI list
            // translator and stored in the result.
            var allTimeTwroiRate = protoProviderItem.AllTimeTWRoi.ToPercentFromServerPercent();
            var blotterRoiRows =
                    await blotterRoiListTranslator.Translate(protoProviderItem.Roi, allTimeTwroiRate, cancellationToken);

            // Both minimum investment values are converted only when their ShouldSerialize flag
            // says the field is set. The fees and volume fee are converted without such a check.
            return new CopyStrategyEventInfo(blotterRoiRows, allTimeTwroiRate,
                protoProviderItem.DepositCurrency,
                protoProviderItem.StrategyProviderName,
                protoProviderItem.StrategyProviderId,
                protoProviderItem.ToMoneyWithPrecisionIfSpecified(protoProviderItem.MinInvestment, protoProviderItem.ShouldSerializeMinInvestment()),
                protoProviderItem.MinInvestmentInUsd.ToMoneyFromCentsIfSpecified(protoProviderItem.ShouldSerializeMinInvestmentInUsd()),
                protoProviderItem.ManagementFee.ToPercentFromServerPercent(),
                protoProviderItem.PerformanceFee.ToPercentFromServerPercent(),
                protoProviderItem.VolumeFee.ToMoneyFromCents(),
                cIdTraderAccount);
        }
    }
}
