/*
 * Converts a ProtoCIDNews message into a domain economic event info object.
 */
using Core.Protobuf.CId.Messages;
using Mobile.Domain.EconomicCalendar;

namespace Mobile.Infrastructure.Server.Translators;

public interface INewsTranslator
{
    IEconomicEventInfo ToDomain(ProtoCIDNews proto);
}
