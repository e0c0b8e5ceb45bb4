using Core.Container;
using Mobile.Domain.Blotter.Events;

namespace Mobile.Infrastructure.Blotter.Items {
    /// <summary>
    /// Newest first: by item time, later before earlier; items of the same time by id, higher
    /// first. Items without an id come after those with one.
    /// </summary>
    [Export(InstanceKind.Singleton, typeof(IBlotterItemComparer))]
    public class BlotterItemComparer : IBlotterItemComparer {
        public int Compare(IBlotterItem x, IBlotterItem y) {
            if (ReferenceEquals(x, y)) {
                return 0;
            }
            if (x == null) {
                return 1;
            }
            if (y == null) {
                return -1;
            }

            var byTime = y.UtcItemTime.CompareTo(x.UtcItemTime);
            if (byTime != 0) {
                return byTime;
            }

            return Nullable.Compare(y.DynamicAndNotUniqueId, x.DynamicAndNotUniqueId);
        }
    }
}
