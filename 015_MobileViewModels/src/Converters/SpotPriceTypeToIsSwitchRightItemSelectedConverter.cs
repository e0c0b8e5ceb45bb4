using Core.Binding.Converters;
using Mobile.Domain.Symbols;

namespace Mobile.ViewModels.Converters
{
	/// <summary>
	/// A Bid/Ask switch: Ask is its right side. Both ways, so a tap on the switch picks the price.
	/// </summary>
	public sealed class SpotPriceTypeToIsSwitchRightItemSelectedConverter : ValueConverter<SpotPriceType, bool>
	{
		public static readonly SpotPriceTypeToIsSwitchRightItemSelectedConverter Instance = new();

		private SpotPriceTypeToIsSwitchRightItemSelectedConverter()
		{
		}

		protected override bool TypedConvert(SpotPriceType value, object parameter) => value == SpotPriceType.Ask;

		protected override SpotPriceType TypedConvertBack(bool value, object parameter) => value ? SpotPriceType.Ask : SpotPriceType.Bid;
	}
}
