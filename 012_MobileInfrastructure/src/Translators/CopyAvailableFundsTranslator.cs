/*
 * Converts a server available-funds response into AvailableFundsInfo. Each unrealized fee is set
 * only when the message marks it as present, and is null otherwise.
 */
using System;
using Core.Container;
using Core.Protobuf.Common.Extensions;
using Core.Protobuf.JavaMirror.Messages;
using Mobile.Domain.Copy.Followers;

namespace Mobile.Infrastructure.Translators
{
    [Export(typeof (ICopyAvailableFundsTranslator))]
    public class CopyAvailableFundsTranslator : ICopyAvailableFundsTranslator
    {
        public AvailableFundsInfo ToDomain(ProtoJMAvailableFundsRes protoResponse)
        {
            decimal availableFunds = GetAvailableFunds(protoResponse);

            decimal? unrealizedManagementFee = protoResponse.ShouldSerializeUnrealizedManagementFee() ? protoResponse.ToMoneyWithPrecision(protoResponse.UnrealizedManagementFee) : (decimal?)null;
            decimal? unrealizedPerformanceFee = protoResponse.ShouldSerializeUnrealizedPerformanceFee() ? protoResponse.ToMoneyWithPrecision(protoResponse.UnrealizedPerformanceFee) : (decimal?)null;

            return new AvailableFundsInfo(
                availableFunds,
                unrealizedManagementFee, 
                unrealizedPerformanceFee);
        }

        private static decimal GetAvailableFunds(ProtoJMAvailableFundsRes availableFundsRes)
        {
            // When both fees are present, the available amount is free margin plus management fee
            // minus performance fee. For example, 1000 + 50 − 200 gives 850, and subtracting a 100
            // non-withdrawable bonus gives 750. If only one fee is present, the raw free margin is
            // used.
            Int64 availableFunds =
                availableFundsRes.ShouldSerializeUnrealizedManagementFee() && availableFundsRes.ShouldSerializeUnrealizedPerformanceFee() ? availableFundsRes.FreeMargin + availableFundsRes.UnrealizedManagementFee - availableFundsRes.UnrealizedPerformanceFee :
                availableFundsRes.FreeMargin;
            Int64 nonWithdrawableBonus = availableFundsRes.NonWithdrawableBonus;
            // The amount is floored at zero. With the 850 above and a bonus of 900, the result is
            // 0 rather than −50.
            availableFunds = Math.Max(0, availableFunds - nonWithdrawableBonus);

            return availableFundsRes.ToMoneyWithPrecision(availableFunds);
        }
    }
}
