/*
 * Abstract base for a protection's details panel; subclasses supply only the removal confirmation
 * message. It exposes the protection's title, its distance in pips with a title, a formatted
 * profit, and two commands that remove the protection. The calculated fields refresh on the
 * protection's Updated event, and the pips text also refreshes on the price source's Invalidated
 * event, until Dispose unsubscribes both. A single tap removes the protection according to the
 * quick trade settings and may ask for confirmation. A double tap removes it only in double-tap
 * quick trade mode.
 */
using Mobile.Domain.Protection;
using Mobile.Domain.Trade.Calculations;
using Mobile.LocalizedStrings;
using Mobile.ViewModels.Base;
using Mobile.ViewModels.Chart.Services;
using Mobile.ViewModels.Chart.Trades.Positions.EntryPrice;
using Mobile.ViewModels.Chart.Trades.Positions.Protection;
using Mobile.ViewModels.Chart.Trades.Positions.Protection.Details;
using Mobile.ViewModels.Commands.Async;
using Mobile.ViewModels.Commands.Async.Factories;
using Mobile.ViewModels.Services.Dialogs;
using Mobile.ViewModels.Services.QuickTrade;
using Mobile.ViewModels.ValueSources.Threading;
using System;
using System.Threading.Tasks;
using Core.Tools.Extensions;
using Core.Tools.Threading.SafeFields;
using Mobile.Domain.ValueSources;

namespace Mobile.ViewModels.Chart.Trades
{
	public abstract class ProtectionDetailsViewModel : ViewModel, IProtectionDetailsViewModel
	{
		private readonly IDialogService _dialogService;
		private readonly IEntryPriceValidatableValueSource _entryPriceValidatableValueSource;
		private readonly IPipsCalculationService _pipsCalculationService;
		private readonly IPipsFormatService _pipsFormatService;
		private readonly ICalculatedField<string> _pipsWithTitle;
		private readonly IProtection _protection;
		private readonly ICalculatedField<decimal?> _protectionPriceField;
		private readonly IProtectionPriceValueSource _protectionPriceValueSource;
		private readonly IQuickTradeService _quickTradeService;
		private readonly ICalculatedField<string> _titleField;
		/// <summary>
		/// Set while a single-tap removal runs, which can include awaiting the confirmation dialog,
		/// so a second tap during that time returns at once. The finally block clears it even if
		/// the dialog or the removal throws.
		/// </summary>
		private bool _removeProtectionCommandStarted;

		protected ProtectionDetailsViewModel(IProtection protection,
		                                     IProtectionProfitFormattedWithPrefixValueSourceFactory formattedProtectionProfitValueSourceFactory,
		                                     IDialogService dialogService, IProtectionPriceValueSource protectionPriceValueSource,
		                                     IPipsCalculationService pipsCalculationService, IPipsFormatService pipsFormatService,
		                                     IQuickTradeService quickTradeService, IAsyncMobileRelayCommandFactory asyncMobileRelayCommandFactory,
		                                     IEntryPriceValidatableValueSource entryPriceValidatableValueSource)
		{
			_protection = protection;
			// Removed in Dispose; until then the protection's event holds a reference to this view
			// model.
			_protection.Updated += OnProtectionUpdated;

			_dialogService = dialogService;

			_protectionPriceValueSource = protectionPriceValueSource;
			_protectionPriceValueSource.Invalidated += ProtectionPriceValueSourceOnInvalidated;

			_pipsCalculationService = pipsCalculationService;

			_pipsFormatService = pipsFormatService;
			_quickTradeService = quickTradeService;
			_entryPriceValidatableValueSource = entryPriceValidatableValueSource;

			_titleField = CalculatedFields.CreateCalculatedField(this, nameof(Title), () => _protection.Title);

			_protectionPriceField = CalculatedFields.CreateCalculatedField(this, nameof(ProtectionPrice),
			                                                               () => _protectionPriceValueSource.Value.ToNullableDecimal());

			_pipsWithTitle = CalculatedFields.CreateCalculatedField(this, nameof(PipsWithTitle), FormatPipsWithTitle);

			FormattedProfitViewModel = formattedProtectionProfitValueSourceFactory.Create(_protection, protectionPriceValueSource)
			                                                                .ToThreadSafeViewModel();

			// Both commands share CanRemoveProtection. OnProtectionUpdated raises
			// CanExecuteChanged on both, so they follow the protection's IsRemovable flag.
			RemoveProtectionSingleTapCommand = asyncMobileRelayCommandFactory.Create(RemoveProtectionSingleTap, CanRemoveProtection);
			RemoveProtectionDoubleTapCommand = asyncMobileRelayCommandFactory.Create(RemoveProtectionDoubleTap, CanRemoveProtection);
		}

		private decimal? ProtectionPrice => _protectionPriceField.Value;

		public string Title => _titleField.Value;
		public string PipsWithTitle => _pipsWithTitle.Value;

		public IThreadSafeValueSourceViewModel<string> FormattedProfitViewModel { get; }

		public IAsyncMobileCommand RemoveProtectionSingleTapCommand { get; }

		public IAsyncMobileCommand RemoveProtectionDoubleTapCommand { get; }

		private bool CanRemoveProtection()
		{
			return _protection.IsRemovable;
		}

		/// <summary>
		/// A price change affects only the pips text. Title and price refresh on the protection's
		/// Updated event.
		/// </summary>
		private void ProtectionPriceValueSourceOnInvalidated()
		{
			_pipsWithTitle.Refresh();
		}

		private async Task RemoveProtectionSingleTap()
		{
			if (_removeProtectionCommandStarted)
			{
				return;
			}

			_removeProtectionCommandStarted = true;
			try
			{
				if (await ShouldExecuteSingleTap())
				{
					_protection.RemoveProtection();
				}
			}
			finally
			{
				_removeProtectionCommandStarted = false;
			}
		}

		private Task RemoveProtectionDoubleTap()
		{
			// Outside double-tap quick trade mode a double tap does nothing, and the returned task
			// is already complete.
			if (_quickTradeService.IsQuickTradeEnabled && _quickTradeService.Mode == QuickTradeMode.DoubleTap)
			{
				_protection.RemoveProtection();
			}

			return Task.CompletedTask;
		}

		private async Task<bool> ShouldExecuteSingleTap()
		{
			if (!_quickTradeService.IsQuickTradeEnabled)
			{
				return await ShowConfirmation();
			}

			// SingleTap removes without asking, SingleTapWithConfirmation asks first, and any
			// other mode, such as DoubleTap, ignores single taps.
			switch (_quickTradeService.Mode)
			{
				case QuickTradeMode.SingleTap: return true;
				case QuickTradeMode.SingleTapWithConfirmation: return await ShowConfirmation();
				default: return false;
			}
		}

		private async Task<bool> ShowConfirmation()
		{
			// Only the positive (Yes) button counts as consent. Cancel or any other result leaves
			// the protection in place.
			return (await _dialogService.ShowDialogAsync(
			                                             MobileStrings.Protection_RemoveProtectionConfirmationTitle,
			                                             GetRemoveProtectionConfirmationMessage(),
			                                             MobileStrings.Yes,
			                                             MobileStrings.Cancel)).SucceededWith(DialogButton.Positive);
		}

		protected abstract string GetRemoveProtectionConfirmationMessage();

		/// <summary>
		/// Runs on every protection change, so the title, price and pips texts and both commands'
		/// can-execute state follow the new protection data.
		/// </summary>
		private void OnProtectionUpdated()
		{
			_titleField.Refresh();
			_protectionPriceField.Refresh();
			_pipsWithTitle.Refresh();
			RemoveProtectionSingleTapCommand.RaiseCanExecuteChanged();
			RemoveProtectionDoubleTapCommand.RaiseCanExecuteChanged();
		}

		private string FormatPipsWithTitle()
		{
			double? protectionPrice = _protectionPriceValueSource.Value;
			// With no protection price there is no pips text, and null is returned.
			if (!protectionPrice.HasValue)
			{
				return null;
			}

			// The entry price from the value source is used first. When that source has no value,
			// the protection's own EntryPrice is used instead.
			var entryPrice = (_entryPriceValidatableValueSource.Value.ToNullableDecimal()) ?? _protection.EntryPrice;

			// The double price is cast to decimal; this cast throws OverflowException for NaN,
			// infinities or values outside the decimal range.
			var profitInPips = _pipsCalculationService.CalculateProfitInPips(_protection.TradeSide, entryPrice,
			                                                                 (decimal) protectionPrice.Value,
			                                                                 _protection.Symbol.DigitsInfo.PipSize);

			return _pipsFormatService.FormatPipsWithTitle(_protection.Symbol.DigitsInfo, profitInPips);
		}

		public override void Dispose()
		{
			// Event handlers are detached before the owned objects are disposed, so no refresh
			// reaches the disposed commands.
			_protection.Updated -= OnProtectionUpdated;
			_protectionPriceValueSource.Invalidated -= ProtectionPriceValueSourceOnInvalidated;

			FormattedProfitViewModel.Dispose();
			RemoveProtectionSingleTapCommand.Dispose();
			RemoveProtectionDoubleTapCommand.Dispose();
			base.Dispose();
		}
	}
}
