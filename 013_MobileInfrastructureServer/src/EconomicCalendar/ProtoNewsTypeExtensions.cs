/*
 * Maps the CId news type enum received from the server onto the domain economic event type, with
 * one arm for each listed value.
 */
using Core.Protobuf.CId.Messages;
using Mobile.Domain.EconomicCalendar;
using Mobile.Infrastructure.Server.Services;

namespace Mobile.Infrastructure.Server.EconomicCalendar;

public static class ProtoNewsTypeExtensions
{
    public static EconomicEventType ToNewsType(this ProtoCIDNewsType value)
    {
        // Any value without an arm is passed to UnknownEnumHelper, together with Reserved as the
        // fallback and this class's name.
        return value switch
        {
            ProtoCIDNewsType.RESERVED => EconomicEventType.Reserved,
            ProtoCIDNewsType.ECONOMIC_EVENT => EconomicEventType.EconomicEvent,
            ProtoCIDNewsType.CB_ANNOUNCEMENT => EconomicEventType.CB_Announcement,
            ProtoCIDNewsType.SUPPLY_DEMAND_INDICATORS => EconomicEventType.SupplyDemandIndicators,
            ProtoCIDNewsType.PREVIEW => EconomicEventType.Preview,
            ProtoCIDNewsType.REVIEW => EconomicEventType.Review,
            ProtoCIDNewsType.MINOR_INDICATORS => EconomicEventType.MinorIndicators,
            ProtoCIDNewsType.PMI => EconomicEventType.PMI,
            ProtoCIDNewsType.BANK_HOLIDAY => EconomicEventType.BankHoliday,
            _ => UnknownEnumHelper.HandleUnknownEnumValue(value, EconomicEventType.Reserved, nameof(ProtoNewsTypeExtensions))
        };
    }
}
