/*
 * Economic-calendar variant of the FxStreet news translator, handling EconomicCalendarItem proto
 * items.
 */
using Core.Protobuf.Blotter;
using Core.Protobuf.CId.Messages;
using Mobile.Domain.Blotter.Events;

namespace Mobile.Infrastructure.Blotter.Translators.News;

public class BlotterEconomicNewsItemTranslator : BlotterFxStreetNewsItemTranslatorBase
{
    /// <summary>
    /// A null or empty ImageUrl maps to EconomicCalendar, otherwise to EconomicCalendarWithImage;
    /// both are listed in DomainItemTypes, so either result is declared.
    /// </summary>
    protected override BlotterItemType GetBlotterItemType(ProtoCIDFXStreetNews protoItem)
        => string.IsNullOrEmpty(protoItem.ImageUrl) ? BlotterItemType.EconomicCalendar : BlotterItemType.EconomicCalendarWithImage;

    public override ProtoBlotterItemType ProtoItemType { get; } = ProtoBlotterItemType.EconomicCalendarItem;
    public override BlotterItemType[] DomainItemTypes { get; } = { BlotterItemType.EconomicCalendarWithImage, BlotterItemType.EconomicCalendar };
}
