/*
 * Persisted partner state: nickname, invite link, partner id and the timestamp of the partner id
 * request, all nullable so each may be absent. The map registers each property under its own name,
 * pairing the same-named members on both sides.
 */
using Mobile.Domain.Persistence;

namespace Mobile.Infrastructure.Partner
{
    public class CTraderIBParametersMemento: IRootMemento
    {
        public string? Nickname { get; set; }

        public string? InviteLink { get; set; }

        public ulong? PartnerIdRequestTimestamp { get; set; }
        
        public string? PartnerId { get; set; }
    }

    public class CTraderIBParametersMementoMap : Core.Mapper.Configuration.ClassMap<CTraderIBParametersMemento>
    {
        public CTraderIBParametersMementoMap()
        {
            Map(m => m.Nickname, v => v.Nickname, v => v.Nickname);
            Map(m => m.InviteLink, v => v.InviteLink, v => v.InviteLink);
            Map(m => m.PartnerIdRequestTimestamp, v => v.PartnerIdRequestTimestamp, v => v.PartnerIdRequestTimestamp);
            Map(m => m.PartnerId, v => v.PartnerId, v => v.PartnerId);
        }
    }
}
