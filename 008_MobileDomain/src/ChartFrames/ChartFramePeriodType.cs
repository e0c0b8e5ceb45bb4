/*
 * Numbers five frame kinds 0 to 4; every later name is an alias, for example Minute equals
 * TickFrame (1).
 */
namespace Mobile.Domain.ChartFrames;

public enum ChartFramePeriodType
{
	TimeFrame,
	TickFrame,
	RenkoFrame,
	RangeFrame,
	HeikinAshiFrame,
	TimeBar = TimeFrame,
	TickBar = TickFrame,
	Renko = RenkoFrame,
	Range = RangeFrame,
	HeikenAshiBar = HeikinAshiFrame,
	Second = TimeFrame,
	Minute = TickFrame,
	Year = HeikinAshiFrame,
}
