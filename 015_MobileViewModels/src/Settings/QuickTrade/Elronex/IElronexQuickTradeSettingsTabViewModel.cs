/*
 * Extends the quick-trade settings tab with a settable market-order switch and read-only stop loss
 * and LanmeTor flags.
 */
using System;
using System.Collections.Immutable;

namespace Mobile.ViewModels.Settings.QuickTrade.Elronex
{
	public interface IElronexQuickTradeSettingsTabViewModel : IQuickTradeSettingsTabViewModel, IDisposable
	{
		bool IsMarketOrderEnabled { get; set; }
		bool IsStopLossEnabled { get; }
		bool IsLanmeTorEnabled { get; }
	}
}
