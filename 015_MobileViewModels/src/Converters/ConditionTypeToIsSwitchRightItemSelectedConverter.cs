using Core.Binding.Converters;
using Mobile.Domain.CId.EmailAlerts.PriceAlerts;

namespace Mobile.ViewModels.Converters
{
	/// <summary>
	/// A Higher/Lower switch: "lower or equal" is its right side. Both ways, so a tap on the switch
	/// picks the condition.
	/// </summary>
	public sealed class ConditionTypeToIsSwitchRightItemSelectedConverter : ValueConverter<ConditionType, bool>
	{
		public static readonly ConditionTypeToIsSwitchRightItemSelectedConverter Instance = new();

		private ConditionTypeToIsSwitchRightItemSelectedConverter()
		{
		}

		protected override bool TypedConvert(ConditionType value, object parameter) => value == ConditionType.LessOrEqual;

		protected override ConditionType TypedConvertBack(bool value, object parameter) => value ? ConditionType.LessOrEqual : ConditionType.GreaterOrEqual;
	}
}
