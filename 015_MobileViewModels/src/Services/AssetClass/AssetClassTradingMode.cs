/*
 * Flags enum: Lots is zero and the default, so HasFlag(Lots) always returns true.
 */
using System;

namespace Mobile.ViewModels.Services.AssetClass
{
	[Flags]
	public enum AssetClassTradingMode
	{
		Lots = 0,
		Units = 1 << 0,
		FakeSpreadBetting = 1 << 1,
		Lot = Lots,
		TradInLotsMode = Lots,
		TradInUnitsMode = Units,
	}
}
