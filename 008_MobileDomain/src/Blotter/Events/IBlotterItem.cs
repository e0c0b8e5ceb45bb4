/*
 * Base contract for blotter entries: an item type, a UTC time, a nullable id and analytics type,
 * and an Update method alongside a nullable Updated event.
 */
using System;

namespace Mobile.Domain.Blotter.Events
{
    public interface IBlotterItem
    {
        string? AnalyticItemType { get; }
        event Action? Updated;
        void Update(IBlotterItem newItem);
        long? DynamicAndNotUniqueId { get; }
        BlotterItemType ItemType { get; }
        DateTime UtcItemTime { get; }
    }
}
