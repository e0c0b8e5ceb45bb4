/*
 * Holds period codes as string constants in five groups, each value spelled exactly like its
 * constant name. The first group mixes M, H, D, W and MN codes, the second repeats every one of
 * them with an HA prefix, and the last three are T, Re and Ra codes followed by a number. Because
 * these are const fields, the compiler copies each value into the code that uses it, so changing a
 * value means rebuilding callers in other assemblies.
 */
namespace Mobile.Domain.Chart.JsonObjects;

public static class PeriodJson
{
	/// <summary>
	/// The 26 codes in this group run M1 to M45, H1 to H12, D1 to D3, W1 and MN1. Numbers are not
	/// zero-padded, so a plain string sort puts M10 before M2.
	/// </summary>
	public const string M1 = "M1";
	public const string M2 = "M2";
	public const string M3 = "M3";
	public const string M4 = "M4";
	public const string M5 = "M5";
	public const string M6 = "M6";
	public const string M7 = "M7";
	public const string M8 = "M8";
	public const string M9 = "M9";
	public const string M10 = "M10";
	public const string M15 = "M15";
	public const string M20 = "M20";
	public const string M30 = "M30";
	public const string M45 = "M45";
	public const string H1 = "H1";
	public const string H2 = "H2";
	public const string H3 = "H3";
	public const string H4 = "H4";
	public const string H6 = "H6";
	public const string H8 = "H8";
	public const string H12 = "H12";
	public const string D1 = "D1";
	public const string D2 = "D2";
	public const string D3 = "D3";
	public const string W1 = "W1";
	/// <summary>
	/// MN1 begins with M like the M codes, so telling it apart from M1 needs the second character,
	/// which here is N instead of a digit.
	/// </summary>
	public const string MN1 = "MN1";
	/// <summary>
	/// Each of these 26 codes is HA followed by a code from the first group, in the same order from
	/// HAM1 to HAMN1, so the two groups stay parallel only when a code is added to both.
	/// </summary>
	public const string HAM1 = "HAM1";
	public const string HAM2 = "HAM2";
	public const string HAM3 = "HAM3";
	public const string HAM4 = "HAM4";
	public const string HAM5 = "HAM5";
	public const string HAM6 = "HAM6";
	public const string HAM7 = "HAM7";
	public const string HAM8 = "HAM8";
	public const string HAM9 = "HAM9";
	public const string HAM10 = "HAM10";
	public const string HAM15 = "HAM15";
	public const string HAM20 = "HAM20";
	public const string HAM30 = "HAM30";
	public const string HAM45 = "HAM45";
	public const string HAH1 = "HAH1";
	public const string HAH2 = "HAH2";
	public const string HAH3 = "HAH3";
	public const string HAH4 = "HAH4";
	public const string HAH6 = "HAH6";
	public const string HAH8 = "HAH8";
	public const string HAH12 = "HAH12";
	public const string HAD1 = "HAD1";
	public const string HAD2 = "HAD2";
	public const string HAD3 = "HAD3";
	public const string HAW1 = "HAW1";
	public const string HAMN1 = "HAMN1";

	/// <summary>
	/// The 27 T codes run T1 to T10 in steps of one, then T15 up to T1000 with gaps; for example,
	/// T35 and T45 do not exist.
	/// </summary>
	public const string T1 = "T1";
	public const string T2 = "T2";
	public const string T3 = "T3";
	public const string T4 = "T4";
	public const string T5 = "T5";
	public const string T6 = "T6";
	public const string T7 = "T7";
	public const string T8 = "T8";
	public const string T9 = "T9";
	public const string T10 = "T10";
	public const string T15 = "T15";
	public const string T20 = "T20";
	public const string T25 = "T25";
	public const string T30 = "T30";
	public const string T40 = "T40";
	public const string T50 = "T50";
	public const string T60 = "T60";
	public const string T80 = "T80";
	public const string T90 = "T90";
	public const string T100 = "T100";
	public const string T150 = "T150";
	public const string T200 = "T200";
	public const string T250 = "T250";
	public const string T300 = "T300";
	public const string T500 = "T500";
	public const string T750 = "T750";
	public const string T1000 = "T1000";

	/// <summary>
	/// The 26 Re codes run Re1 to Re10, then Re15 to Re50 in steps of five, then Re100 to Re2000.
	/// </summary>
	public const string Re1 = "Re1";
	public const string Re2 = "Re2";
	public const string Re3 = "Re3";
	public const string Re4 = "Re4";
	public const string Re5 = "Re5";
	public const string Re6 = "Re6";
	public const string Re7 = "Re7";
	public const string Re8 = "Re8";
	public const string Re9 = "Re9";
	public const string Re10 = "Re10";
	public const string Re15 = "Re15";
	public const string Re20 = "Re20";
	public const string Re25 = "Re25";
	public const string Re30 = "Re30";
	public const string Re35 = "Re35";
	public const string Re40 = "Re40";
	public const string Re45 = "Re45";
	public const string Re50 = "Re50";
	public const string Re100 = "Re100";
	public const string Re150 = "Re150";
	public const string Re200 = "Re200";
	public const string Re300 = "Re300";
	public const string Re500 = "Re500";
	public const string Re800 = "Re800";
	public const string Re1000 = "Re1000";
	public const string Re2000 = "Re2000";

	/// <summary>
	/// The 22 Ra codes skip Ra6, Ra7 and Ra9, and end at Ra10000, the largest number in the class.
	/// Re and Ra share their first letter, so both characters are needed to tell the groups apart.
	/// </summary>
	public const string Ra1 = "Ra1";
	public const string Ra2 = "Ra2";
	public const string Ra3 = "Ra3";
	public const string Ra4 = "Ra4";
	public const string Ra5 = "Ra5";
	public const string Ra8 = "Ra8";
	public const string Ra10 = "Ra10";
	public const string Ra20 = "Ra20";
	public const string Ra30 = "Ra30";
	public const string Ra50 = "Ra50";
	public const string Ra80 = "Ra80";
	public const string Ra100 = "Ra100";
	public const string Ra150 = "Ra150";
	public const string Ra200 = "Ra200";
	public const string Ra300 = "Ra300";
	public const string Ra500 = "Ra500";
	public const string Ra800 = "Ra800";
	public const string Ra1000 = "Ra1000";
	public const string Ra2000 = "Ra2000";
	public const string Ra5000 = "Ra5000";
	public const string Ra7500 = "Ra7500";
	public const string Ra10000 = "Ra10000";
}
