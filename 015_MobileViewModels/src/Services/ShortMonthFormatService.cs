/*
 * Maps a month number from 1 to 12 to its localized short name.
 */
using System;
using Core.Container;
using Mobile.LocalizedStrings;

namespace Mobile.ViewModels.Services
{
	[Export(InstanceKind.SingleInstancePerApp, typeof(IShortMonthFormatService))]
	public class ShortMonthFormatService : IShortMonthFormatService
	{
		public string Format(int month)
		{
			switch (month)
			{
				case 1: return MobileStrings.Jan;
				case 2: return MobileStrings.Feb;
				case 3: return MobileStrings.Mar;
				case 4: return MobileStrings.Apr;
				case 5: return MobileStrings.MayShort;
				case 6: return MobileStrings.Jun;
				case 7: return MobileStrings.Jul;
				case 8: return MobileStrings.Aug;
				case 9: return MobileStrings.Sep;
				case 10: return MobileStrings.Oct;
				case 11: return MobileStrings.Nov;
				case 12: return MobileStrings.Dec;
				default:
					// Zero, 13 or any other value outside 1 to 12 throws instead of returning a
					// name.
					throw new ArgumentOutOfRangeException($"Unknown month: {month}");
			}
		}
	}
}
