/*
 * Merges new blotter items into the existing list and returns a new array sorted by the injected
 * comparer. Nothing is deduplicated; OrderBy is stable and new items are concatenated first, so
 * they come before existing items the comparer ranks equal.
 */
using System.Collections.Generic;
using System.Linq;
using Core.Container;
using Core.Tools.Collections;
using Mobile.Domain.Blotter.Events;

namespace Mobile.Infrastructure.Blotter.Items {
    [Export(InstanceKind.Single, typeof(IAddNewBlotterItemsService))]
    public class AddNewBlotterItemsService : IAddNewBlotterItemsService {
        private readonly IBlotterItemComparer _comparer;

        public AddNewBlotterItemsService(IBlotterItemComparer comparer) {
            _comparer = comparer;
        }

        public IReadOnlyList<IBlotterItem> MergeAndSort(IReadOnlyList<IBlotterItem> existingItems, IReadOnlyList<IBlotterItem> newItems) {
            var all = newItems.Concat(existingItems);
            return all.OrderBy(i => i, _comparer).ToArray();
        }
    }
}
