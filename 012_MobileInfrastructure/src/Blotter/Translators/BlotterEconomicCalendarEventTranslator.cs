/*
 * Turns a blotter item that carries a news payload into an economic calendar blotter item. The
 * news translator converts the payload, and the id, timestamp and type text come from the
 * envelope. Nothing is awaited, so the result is wrapped in an already completed task.
 */
using Core.Protobuf.Blotter;
using Core.Protobuf.CId.Messages;
using Core.Tools.Cancellation;
using Core.Tools.Time;
using Mobile.Domain.Blotter.Events;
using Mobile.Infrastructure.Server.Translators;
using System.Threading.Tasks;
using Mobile.Domain.EconomicCalendar;

namespace Mobile.Infrastructure.Blotter.Translators
{
  public class BlotterEconomicCalendarEventTranslator : BlotterPayloadTranslatorBase<ProtoCIDNews>
  {
    public override ProtoBlotterItemType ProtoItemType { get; } = ProtoBlotterItemType.CsEconomicCalendar;
    public override BlotterItemType[] DomainItemTypes { get; } = { EconomicCalendarBlotterItem.BlotterItemType };

    private readonly INewsTranslator _newsTranslator;

    public BlotterEconomicCalendarEventTranslator(INewsTranslator newsTranslator)
    {
      _newsTranslator = newsTranslator;
    }

    protected override Task<IBlotterItem> TranslateAsync(ProtoBlotterItem protoBlotterItem, ProtoCIDNews payload, IPublicCancellationToken cancellationToken)
    {
      var evetnInfo = _newsTranslator.ToDomain(payload);

      return Task.FromResult<IBlotterItem>(new EconomicCalendarBlotterItem(
        protoBlotterItem.ShouldSerializeItemId() ? protoBlotterItem.ItemId : (long?)null,
        UnixTimeFormatHelper.GetDateTimeFromMilliseconds(protoBlotterItem.UtcItemTimestamp),
        protoBlotterItem.ItemType.ToString(), evetnInfo));
    }
  }
}
