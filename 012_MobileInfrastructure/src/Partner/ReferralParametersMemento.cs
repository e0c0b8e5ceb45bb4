/*
 * Persisted referral data: trader id and plant id, both nullable so either may be absent. The map
 * registers each property under its own name.
 */
using Mobile.Domain.Persistence;

namespace Mobile.Infrastructure.Partner
{
    public class ReferralParametersMemento: IRootMemento
    {
        public long? ReferralTraderId { get; set; }

        public string? ReferralPlantId { get; set; }
    }

    public class ReferralParametersMementoMap : Core.Mapper.Configuration.ClassMap<ReferralParametersMemento>
    {
        public ReferralParametersMementoMap()
        {
            Map(m => m.ReferralPlantId, v => v.ReferralPlantId, v => v.ReferralPlantId);
            Map(m => m.ReferralTraderId, v => v.ReferralTraderId, v => v.ReferralTraderId);
        }
    }
}
