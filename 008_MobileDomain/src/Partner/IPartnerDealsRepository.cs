/*
 * Range repository of partner deals, requested for a time window from one time to another.
 */
using Mobile.Domain.Repositories;
using System;

namespace Mobile.Domain.Partner
{
    public interface IPartnerDealsRepository : ICustomRangeRepository<PartnerDeal>
    {
        void RequestItems(DateTime fromTime, DateTime toTime);
    }
}
