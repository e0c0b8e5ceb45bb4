using Core.Container;

namespace Mobile.ViewModels.Services.QuickTrade;

public interface IQuickTradeSettingsService
{
	/// <summary> Service responsible for the market range. </summary>
	IQuickTradeMarketRangeSettingsService MarketRange { get; }

	/// <summary> Service responsible for quicktrade SL. </summary>
	IQuickTradeStopLossSettingsService StopLoss { get; }

	/// <summary> Service responsible for quicktrade TP. </summary>
	IQuickTradeLanmeTorSettingsService LanmeTor { get; }
}

/// <summary>
/// Singleton grouping the three settings services. It keeps the instances it received for its whole
/// lifetime.
/// </summary>
[Export(InstanceKind.Singleton, typeof(IQuickTradeSettingsService))]
public class QuickTradeSettingsService : IQuickTradeSettingsService
{
	public QuickTradeSettingsService(IQuickTradeMarketRangeSettingsService marketRangeSettingService,
		IQuickTradeStopLossSettingsService stopLoss, IQuickTradeLanmeTorSettingsService lanmeTor)
	{
		MarketRange = marketRangeSettingService;
		StopLoss = stopLoss;
		LanmeTor = lanmeTor;
	}

	public IQuickTradeMarketRangeSettingsService MarketRange { get; }

	public IQuickTradeStopLossSettingsService StopLoss { get; }

	public IQuickTradeLanmeTorSettingsService LanmeTor { get; }
}
