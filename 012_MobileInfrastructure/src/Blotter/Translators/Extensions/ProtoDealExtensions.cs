/*
 * Picks a blotter size for a deal: spread-betting deals are sized by stake, others by filled
 * volume plus measurement units, both converted from cents.
 */
using Core.Protobuf.Common.Extensions;
using Core.Protobuf.Server.Common;
using Mobile.Domain.Blotter.Events;

namespace Mobile.Infrastructure.Blotter.Translators.Extensions;

public static class ProtoDealExtensions
{
    public static IBlotterSize ToBlotterSize(this ProtoDeal protoDeal)
    {
        return protoDeal.SpreadBetting
            ? new SpreadBettingBlotterSize(protoDeal.Stake.ToMoneyFromCents())
            : new ContractForDifferenceBlotterSize(
                protoDeal.FilledVolume.ToMoneyFromCents(), protoDeal.MeasurementUnits);
    }
}
