/*
 * Declares a pairwise boolean comparison of two IBlotterItem values as a standalone method rather
 * than through Equals on the items.
 */
using Mobile.Domain.Blotter.Events;

namespace Mobile.Infrastructure.Blotter.Items
{
    public interface IBlotterItemEqualer
    {
        bool AreEqual(IBlotterItem x, IBlotterItem y);
    }
}
