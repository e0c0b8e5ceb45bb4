/*
 * Economic event categories numbered from 1, so no member has the value 0 that an unset field
 * defaults to; BankHoliday shares the value 9 with Holidays.
 */
namespace Mobile.Domain.EconomicCalendar;

public enum EconomicEventType
{
    InterestRates = 1,
    LiquidityAndBalance = 2,
    ConsumptionAndInflation = 3,
    IndustrialAndNonIndustrialActivity = 4,
    Government = 5,
    ConfidenceIndices = 6,
    Employment = 7,
    CentralBanks = 8,
    Holidays = 9,
    BankHoliday = Holidays,
    Reserved = 10,
    EconomicEvent = 11,
    CB_Announcement = 12,
    MinorIndicators = 13,
    PMI = 14,
    Preview = 15,
    Review = 16,
    SupplyDemandIndicators = 17,
}
