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
	/// Online and UnknownNoQuotes.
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

		protected override bool CalculateIfMessageVisibleFromStatus()
		{
			switch (SymbolStatusContextValueSource.Value.SymbolState)
			{
				case SymbolState.Stream:
					return true;
				case SymbolState.ReduceOnly:
					return true;
				case SymbolState.CloseOnly:
					return true;
				case SymbolState.PendingSome:
					return true;
				case SymbolState.PendingTrade:
					return true;
				case SymbolState.PendingSlTp:
					return true;
				case SymbolState.DisabledLimited:
					return true;
				case SymbolState.DisabledHidden:
					return true;
				case SymbolState.DisabledAll:
					return true;
				case SymbolState.DisabledCid:
					return true;
				case SymbolState.DisabledShadow:
					return true;
				case SymbolState.HiddenDate:
					return true;
				// No message is shown when the only issue is missing quotes.
				case SymbolState.UnknownNoQuotes:
					return false;
				case SymbolState.Unknown:
					return true;
				case SymbolState.UnknownNewTradeSessions:
					return true;
				case SymbolState.Online:
					return false;
				// An unlisted state throws, so each new SymbolState value needs a case here.
				default:
					throw new ArgumentOutOfRangeException();
			}
		}
	}
}
