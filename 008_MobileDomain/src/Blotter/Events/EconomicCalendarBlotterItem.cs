/*
 * Blotter item wrapping economic event info. Unlike most items, its id is nullable, and its
 * EventInfo can be replaced later through Update.
 */
using System; 
using Mobile.Domain.EconomicCalendar;

namespace Mobile.Domain.Blotter.Events;

public class EconomicCalendarBlotterItem : BlotterItemBase, IEconomicCalendarBlotterItem
{
    public EconomicCalendarBlotterItem(long? dynamicAndNotUniqueId, DateTime utcItemTime, string analyticItemType,  IEconomicEventInfo eventInfo) : 
        base(dynamicAndNotUniqueId, BlotterItemType, utcItemTime, analyticItemType)
    {
        EventInfo = eventInfo;
    }

    public static readonly BlotterItemType BlotterItemType = BlotterItemType.EconomicCalendar;

    public IEconomicEventInfo EventInfo { get; private set; }

    public override void Update(IBlotterItem newItem)
    {
        // The cast throws InvalidCastException if newItem is any other item class; EventInfo is
        // swapped before the base update runs.
        var economicCalendarBlotterItem = (EconomicCalendarBlotterItem) newItem;
        EventInfo = economicCalendarBlotterItem.EventInfo;
        base.Update(newItem);
    }
}
