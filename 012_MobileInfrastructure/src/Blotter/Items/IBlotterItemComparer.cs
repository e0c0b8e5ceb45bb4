using System.Collections.Generic;
using Mobile.Domain.Blotter.Events;

namespace Mobile.Infrastructure.Blotter.Items {
    /// <summary>
    /// The order of the activity feed.
    /// </summary>
    public interface IBlotterItemComparer : IComparer<IBlotterItem> {
    }
}
