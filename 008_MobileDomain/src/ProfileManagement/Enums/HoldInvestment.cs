/*
 * Six holding periods valued 0 to 5, shortest first, with ForDayTrading as 0.
 */
namespace Mobile.Domain.ProfileManagement.Enums
{
    public enum HoldInvestment
    {
        ForDayTrading,
        LessThanAYear,
        Between1To3Years,
        Between3To5Years,
        Between5To10Years,
        MoreThan10Years
    }
}
