/*
 * Supplies the text and visibility of a symbol status banner from a status value source created
 * for the given symbol context. Visibility is decided by the subclass through
 * CalculateIfMessageVisibleFromStatus, and the text comes from CalculateMessage. Both are held in
 * calculated fields: invalidation of the status source refreshes both, while a culture change
 * refreshes only the text. The instance owns the status source and disposes it along with its
 * subscriptions.
 */
using System;
using Core.Tools.Threading.SafeFields;
using Mobile.Domain.Context;
using Mobile.Domain.Localization;
using Mobile.Domain.Symbols;
using Mobile.LocalizedStrings;
using Mobile.ViewModels.Base;
using Mobile.ViewModels.Symbols.Status;

namespace Mobile.ViewModels.Apps.TradeApp.SymbolOverview
{
	public abstract class SymbolStatusMessageViewModel : ViewModel, ISymbolStatusMessageViewModel, ICurrentCultureChangedListener
	{
		private readonly ICurrentCultureService _currentCultureService;
		private readonly ICalculatedField<bool> _isMessageVisibleCalculationField;
		private readonly ICalculatedField<string> _messageCalculationField;

		protected readonly ISymbolStatusValueSource SymbolStatusContextValueSource;

		protected abstract bool CalculateIfMessageVisibleFromStatus();

		protected SymbolStatusMessageViewModel(ISymbolContext symbolContext,
			Func<ISymbolContext, ISymbolStatusValueSource> symbolStatusValueSourceFactory,
			ICurrentCultureService currentCultureService)
		{
			// The status source is assigned before the calculated fields are created, so both
			// calculations, which read it, never find it unassigned.
			SymbolStatusContextValueSource = symbolStatusValueSourceFactory(symbolContext);
			_currentCultureService = currentCultureService;
			_isMessageVisibleCalculationField =
				CalculatedFields.CreateCalculatedField<bool>(this, nameof(IsMessageVisible), CalculateIfMessageVisibleFromStatus);
			_messageCalculationField =
				CalculatedFields.CreateCalculatedField<string>(this, nameof(Message), CalculateMessage);
			SymbolStatusContextValueSource.Invalidated += SymbolStatusContextValueSourceInvalidated;
			_currentCultureService.CurrentCultureChangedEvent.AddListener(this, true);
		}

		/// <summary>
		/// A null tooltip becomes an empty string, so string.Format below never receives null for
		/// the status part.
		/// </summary>
		private string StatusText => SymbolStatusContextValueSource.Value.ToToolTip() ?? string.Empty;

		/// <summary>
		/// Only the text depends on culture; visibility depends on the state alone, so it is not
		/// refreshed here.
		/// </summary>
		public void OnCurrentCultureChanged()
		{
			_messageCalculationField.Refresh();
		}

		public bool IsMessageVisible => _isMessageVisibleCalculationField.Value;

		public string Message => _messageCalculationField.Value;

		/// <summary>
		/// For example, CloseOnlyAndMarketOpen returns the tooltip alone. FullyDisabled returns the
		/// template filled with the tooltip and the Disabled string, and
		/// ShortTradingDisabledAndMarketOpen gets the Limited string.
		/// </summary>
		private string CalculateMessage()
		{
			switch (SymbolStatusContextValueSource.Value.SymbolState)
			{
				case SymbolState.TradingEnabledAndMarketClose:
				case SymbolState.CloseOnlyAndMarketOpen:
					return StatusText;
				case SymbolState.Absent:
				case SymbolState.Unknown:
				case SymbolState.NotApplicable:
				case SymbolState.FullyDisabled:
					return string.Format(MobileStrings.SymbolStatusMessageViewModel_MessageTemplate, StatusText,
						MobileStrings.SymbolStatusMessageViewModel_Disabled);
				// Any other state, including TradingEnabledAndMarketOpen, is formatted with the Limited wording.
				default:
					return string.Format(MobileStrings.SymbolStatusMessageViewModel_MessageTemplate, StatusText,
						MobileStrings.SymbolStatusMessageViewModel_Limited);
			}
		}

		private void SymbolStatusContextValueSourceInvalidated()
		{
			_isMessageVisibleCalculationField.Refresh();
			_messageCalculationField.Refresh();
		}

		/// <summary>
		/// The culture listener and the Invalidated handler are removed before the source is
		/// disposed. The source was created by this instance's factory call, so disposing it falls
		/// to this class.
		/// </summary>
		public override void Dispose()
		{
			_currentCultureService.CurrentCultureChangedEvent.RemoveListener(this);
			SymbolStatusContextValueSource.Invalidated -= SymbolStatusContextValueSourceInvalidated;
			SymbolStatusContextValueSource.Dispose();
			base.Dispose();
		}
	}
}
