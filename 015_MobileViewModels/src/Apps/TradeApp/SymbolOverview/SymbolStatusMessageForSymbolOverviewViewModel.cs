/*
 * Decides on which symbol states the status banner appears on the overview screen; the message
 * text itself comes from the SymbolStatusMessageViewModel base class.
 */
using System;
using Core.Container;
using Mobile.Domain.Context;
using Mobile.Domain.Localization;
using Mobile.Domain.Symbols;
using Mobile.ViewModels.Symbols.Status;

namespace Mobile.ViewModels.Apps.TradeApp.SymbolOverview
{
	/// <summary>
	/// Variant of the status message for the overview screen: it shows for every state except
	/// TradingEnabledAndMarketOpen and Absent.
	/// </summary>
	[Export(InstanceKind.AutoResolve, typeof(ISymbolStatusMessageForSymbolOverviewViewModel))]
	public sealed class SymbolStatusMessageForSymbolOverviewViewModel : SymbolStatusMessageViewModel,
		ISymbolStatusMessageForSymbolOverviewViewModel
	{
		public SymbolStatusMessageForSymbolOverviewViewModel(ISymbolContext symbolContext,
			Func<ISymbolContext, ISymbolStatusValueSource> symbolStatusValueSourceFactory,
			ICurrentCultureService currentCultureService)
			: base(symbolContext, symbolStatusValueSourceFactory, currentCultureService)
		{
		}

		/// <summary>
		/// The base class refreshes this through its calculated field each time the status source
		/// is invalidated. Because every state has its own case, any SymbolState value missing from
		/// the list throws ArgumentOutOfRangeException instead of getting a default visibility.
		/// </summary>
		protected override bool CalculateIfMessageVisibleFromStatus()
		{
			switch (SymbolStatusContextValueSource.Value.SymbolState)
			{
				case SymbolState.ShortTradingDisabledAndMarketOpen:
					return true;
				case SymbolState.CloseOnlyAndMarketOpen:
					return true;
				case SymbolState.CloseOnlyAndMarketClose:
					return true;
				case SymbolState.CloseOnlyForAccountAndDisabledWithPendingsExecution:
					return true;
				case SymbolState.TradingDisabledWithPendingsExecution:
					return true;
				case SymbolState.CloseOnlyForAccountAndMarketClose:
					return true;
				case SymbolState.DisabledForLr:
					return true;
				case SymbolState.NotApplicable:
					return true;
				case SymbolState.FullyDisabled:
					return true;
				case SymbolState.FullyDisabledForAccount:
					return true;
				case SymbolState.CloseOnlyForAccountAndMarketOpen:
					return true;
				case SymbolState.ShortTradingDisabledAndMarketClose:
					return true;
				// No message is shown while the symbol is absent or still loading.
				case SymbolState.Absent:
					return false;
				// Unlike Absent, Unknown shows a banner, and the base formats it with the Disabled
				// wording.
				case SymbolState.Unknown:
					return true;
				// The base returns the bare tooltip text for this state, without the template.
				case SymbolState.TradingEnabledAndMarketClose:
					return true;
				// The base would format this state with the Limited wording, but the banner stays
				// hidden, so that text is never shown here.
				case SymbolState.TradingEnabledAndMarketOpen:
					return false;
				default:
					throw new ArgumentOutOfRangeException();
			}
		}
	}
}
