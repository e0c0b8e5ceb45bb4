/*
 * Values do not follow duration: Minute6 to Minute9 are 14 to 17 and Minute20 is 18, all above
 * Hour at 8, so comparing values does not compare lengths. Every integer from 0 to 25 is used
 * once, and Day, Week and Month are aliases of Daily, Weekly and Monthly.
 */
namespace Mobile.Domain.TrendBars
{
    public enum TimeFrame
	{
		Minute = 0,
		Minute2 = 1,
		Minute3 = 2,
		Minute4 = 3,
		Minute5 = 4,
		Minute6 = 14,
		Minute7 = 15,
		Minute8 = 16,
		Minute9 = 17,

		Minute10 = 5,
		Minute15 = 6,
        Minute20 = 18,
		Minute45 = 19,
		Minute30 = 7,

		Hour = 8,
		Hour2 = 20,
		Hour3 = 21,
		Hour4 = 9,
        Hour6 = 22,
        Hour8 = 23,
        Hour12 = 10,

		Daily = 11,
        Day2 = 24,
        Day3 = 25,
        
		Weekly = 12,
		Monthly = 13,
		Day = Daily,
		Week = Weekly,
		Month = Monthly,
	}
}
