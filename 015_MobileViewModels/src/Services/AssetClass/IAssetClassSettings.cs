/*
 * Per-asset-class trading mode settings. TradingMode is read-only, while
 * TradingModeWithoutFakeSpreadBetting is settable. Listeners subscribe through
 * TradingModeChangedEvent and receive the asset class whose mode changed, and CreateValueSource
 * yields a per-dependency mode source.
 */
using Mobile.Domain.Application.Events;
using Mobile.Domain.Settings;
using Mobile.Domain.Symbols;
using Mobile.Domain.ValueSources;

namespace Mobile.ViewModels.Services.AssetClass
{
	public interface ITradingModeChangedListener
	{
		void OnTradingModeChanged(IAssetClass assetClass);
	}

	public interface IAssetClassSettings
	{
		AssetClassTradingMode TradingMode { get; }

		AssetClassTradingMode TradingModeWithoutFakeSpreadBetting { get; set; }

		[FuncInvocationList]
		Event<ITradingModeChangedListener> TradingModeChangedEvent { get; }


		IValueSourcePerDependency<AssetClassTradingMode> CreateValueSource();


	}
}
