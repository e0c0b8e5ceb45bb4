/*
 * Holds partner deals for a caller-chosen time window. RequestItems hands the window to the base
 * class's DoRequestItems, which loads items through the chunked partner deal source.
 */
using System;
using Core.Container;
using Mobile.Domain.Application.Ready;
using Mobile.Domain.Partner;
using Mobile.Domain.Repositories.Collections;

namespace Mobile.Infrastructure.Server.Partners.History
{
    [Export(typeof(IPartnerDealsRepository))]
    public class PartnerDealsRepository : CustomRangeRepositoryBase<PartnerDeal>, IPartnerDealsRepository
    {
        public PartnerDealsRepository(ISystemReadyMonitor systemReadyMonitor, IChunkyItemsSourceSource<PartnerDeal> chunkyItemsSourceSource, IRepositoryItemsCollectionFactory repositoryItemsCollectionFactory)
            : base(systemReadyMonitor, chunkyItemsSourceSource, repositoryItemsCollectionFactory)
        {
        }

        public void RequestItems(DateTime fromTime, DateTime toTime)
        {
            DoRequestItems(fromTime, toTime);
        }
    }
}
