/*
 * Holds the persisted quick-trade stop loss settings and the map that reads and writes them. A new
 * memento starts disabled and not trailing, with the trigger method at its enum default and Pips
 * at -15. The map stores each property under a named key and converts the trigger method to an
 * integer.
 */
using Core.Mapper;
using Core.Mapper.Converters;
using Core.Mapper.Configuration;
using Mobile.Domain.Persistence;
using Mobile.Domain.Trading.Protection;
using Mobile.ViewModels.Persistence.Mementoes;

namespace Mobile.ViewModels.Services.QuickTrade;

public class QuickTradeStopLossMemento : IProtectionViewModelMemento, IRootMemento
{
	public QuickTradeStopLossMemento()
	{
		Pips = -15m;
	}

	public bool IsTrailingStopLoss { get; set; }

	public OrderTriggerMethod TriggerMethod { get; set; }

	public bool IsEnabled { get; set; }

	public decimal Pips { get; set; }
}

public class QuickTradeStopLossMementoMap : ClassMap<QuickTradeStopLossMemento>
{
	public QuickTradeStopLossMementoMap()
	{
		// The key is the literal IsEnable, not nameof(IsEnabled), so the stored name differs from
		// the property name.
		Map("IsEnable", t => t.IsEnabled, (t, value) => t.IsEnabled = value);

		Map(
				nameof(QuickTradeStopLossMemento.IsTrailingStopLoss),
				t => t.IsTrailingStopLoss,
				(t, value) => t.IsTrailingStopLoss = value
			);

		Map(nameof(QuickTradeStopLossMemento.TriggerMethod), t => t.TriggerMethod, (t, value) => t.TriggerMethod = value)
			.UseTypeConverter<EnumToIntConverter<OrderTriggerMethod>>();

		Map(nameof(QuickTradeStopLossMemento.Pips), t => t.Pips, (t, value) => t.Pips = value);
	}
}
