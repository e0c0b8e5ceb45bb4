/*
 * Builds a domain GslSchedule from its protobuf form. TradingTime splits each tier's start time
 * into a day of week and a time of day, and each multiplier goes through ToMoneyFromCents.
 */
using Core.Container;
using Core.Protobuf.Common.Extensions;
using Core.Protobuf.Server.Common;
using Mobile.Domain.Symbols.GuaranteedStopLoss;
using Mobile.Domain.Time;
using System.Linq;

namespace Mobile.Infrastructure.Symbols
{
    [Export(InstanceKind.Singleton, typeof(IGslScheduleTranslator))]
    public class GslScheduleTranslator : IGslScheduleTranslator
    {
        public GslSchedule ToDomain(ProtoGSLSchedule protoObject)
        {
            // Tiers are sorted by ascending start time whatever their wire order; OrderBy is
            // stable, so tiers with equal start times keep their received order.
            var tiers = protoObject.Tiers
                .OrderBy(tier => tier.StartTime)
                .Select(CreateGslScheduleTier)
                .ToList();

            return new GslSchedule(protoObject.ScheduleId, protoObject.Name, protoObject.IsDeleted, tiers);
        }

        private static GslScheduleTier CreateGslScheduleTier(
            ProtoGSLScheduleTier protoGSLScheduleTier)
        {
            var tradingTime = new TradingTime(protoGSLScheduleTier.StartTime);

            return new GslScheduleTier(tradingTime.DayOfWeek, tradingTime.Time, protoGSLScheduleTier.Multiplier.ToMoneyFromCents());
        }
    }
}
