/*
 * Read-only view of the quick-trade market range settings. It reads the enable flag and the
 * slippage in pips from a persisted memento, and overrides both when the build configuration
 * reports IsElronexBroker. Other builds see the memento values as stored.
 */
using Core.Container;
using Mobile.Domain.Application.Configuration;
using Mobile.ViewModels.Persistence.Mementoes;

namespace Mobile.ViewModels.Services.QuickTrade;

public interface IQuickTradeMarketRangeSettingsService
{
	/// <summary>
	/// The interface offers no setters, so holders of it can only read these values.
	/// </summary>
	bool IsEnabled { get; }

	decimal SlippageInPipsDecimal { get; }
}

[Export(InstanceKind.Lazy, typeof(IQuickTradeMarketRangeSettingsService))]
public sealed class QuickTradeMarketRangeSettingsService : IQuickTradeMarketRangeSettingsService
{
	private readonly IBuildConfiguration _buildConfiguration;
	private readonly QuickTradeMarketRangeMemento _quickTradeMarketRangeMemento;

	public QuickTradeMarketRangeSettingsService(QuickTradeMarketRangeMemento quickTradeMarketRangeMemento, IBuildConfiguration buildConfiguration)
	{
		_quickTradeMarketRangeMemento = quickTradeMarketRangeMemento;
		_buildConfiguration = buildConfiguration;
	}

	/// <summary>
	/// Elronex broker builds always report the range as off and the slippage as zero. The memento
	/// itself is left unchanged.
	/// </summary>
	public bool IsEnabled => !_buildConfiguration.IsElronexBroker && _quickTradeMarketRangeMemento.IsEnabled;

	public decimal SlippageInPipsDecimal => _buildConfiguration.IsElronexBroker ? decimal.Zero : _quickTradeMarketRangeMemento.SlippageInPipsDecimal;
}
