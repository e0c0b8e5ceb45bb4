/*
 * Declares merging two read-only item lists into one read-only list; the signature fixes neither a
 * sort key nor a rule for items present in both.
 */
using System.Collections.Generic;
using Mobile.Domain.Blotter.Events;

namespace Mobile.Infrastructure.Blotter.Items
{
    public interface IAddNewBlotterItemsService
    {
        IReadOnlyList<IBlotterItem> MergeAndSort(IReadOnlyList<IBlotterItem> existingItems, IReadOnlyList<IBlotterItem> newItems);
    }
}
