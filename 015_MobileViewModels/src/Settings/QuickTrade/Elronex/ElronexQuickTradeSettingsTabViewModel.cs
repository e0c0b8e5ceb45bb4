/*
 * Quick trade settings tab for this broker that adds a market-order switch and visibility flags
 * for protection, stop loss and the LanmeTor setting. IsMarketOrderEnabled is the inverse of the
 * tolerance service's CheckTolerance: it is read once at construction, and every change is written
 * back inverted. The four calculated fields combine the quick trade service's allowed and enabled
 * flags and are recomputed from the base class change hooks and the protection-allowed event,
 * which Dispose unsubscribes.
 */
using System;
using System.Collections.Immutable;
using Mobile.Domain.Parameters;
using Mobile.Domain.Persistence;
using Mobile.ViewModels.Controls.ListOption;
using Mobile.ViewModels.PickerPage;
using Mobile.ViewModels.Services.QuickTrade;
using Mobile.ViewModels.Validation;
using Core.Tools.Threading.Asserts;
using Core.Tools.Threading.SafeFields;

namespace Mobile.ViewModels.Settings.QuickTrade.Elronex
{
	public sealed class ElronexQuickTradeSettingsTabViewModel : QuickTradeSettingsTabViewModelBase, IElronexQuickTradeSettingsTabViewModel
	{
		private readonly ICalculatedField<bool> _isMarketOrderDescriptionVisible;
		private readonly IThreadSafeField<bool> _isMarketOrderEnabled;
		private readonly ICalculatedField<bool> _isProtectionVisible;
		private readonly ICalculatedField<bool> _isStopLossEnabled;
		private readonly ICalculatedField<bool> _isLanmeTorEnabled;
		private readonly IQuickTradeCheckToleranceSettingsService _quickTradeCheckToleranceSettingsService;

		public ElronexQuickTradeSettingsTabViewModel(
			IBrokerConfigurationRepository brokerConfigurationRepository,
			IQuickTradeService quickTradeService,
			IQuickTradeCheckToleranceSettingsService quickTradeCheckToleranceSettingsService,
			Func<IQuickTradeStopLossViewModel> quickTradeSettingsStopLossViewModelFactory,
			Func<IQuickTradeLanmeTorViewModel> quickTradeSettingsLanmeTorViewModelFactory,
			IPersistenceService persistenceService,
			IPickerNavigationCommandFactory pickerNavigationCommandFactory,
			IListOptionViewModelsFactory listOptionViewModelsFactory,
			IValidationAdapterFactory validationAdapterFactory)
			: base(
				brokerConfigurationRepository,
				quickTradeService,
				quickTradeSettingsStopLossViewModelFactory,
				quickTradeSettingsLanmeTorViewModelFactory,
				persistenceService,
				pickerNavigationCommandFactory,
				listOptionViewModelsFactory,
				validationAdapterFactory)
		{
			// The constructor must run on the main thread.
			ThreadAssert.IsMain();

			_quickTradeCheckToleranceSettingsService = quickTradeCheckToleranceSettingsService;

			// Starts from the persisted tolerance flag inverted: CheckTolerance false means market
			// orders are enabled.
			_isMarketOrderEnabled = ThreadSafeFields.CreateMutable(
				this,
				_quickTradeCheckToleranceSettingsService.CheckTolerance == false,
				OnIsMarketOrderEnabledChanged);

			_isProtectionVisible = CalculatedFields.CreateCalculatedField(
				this,
				nameof(IsProtectionVisible),
				() => QuickTradeService.IsQuickTradeProtectionAllowed && QuickTradeService.IsQuickTradeEnabled);

			// The description shows only when quick trade is off but the mode is allowed, e.g.
			// allowed true and enabled false gives true.
			_isMarketOrderDescriptionVisible = CalculatedFields.CreateCalculatedField(
				this,
				nameof(IsMarketOrderDescriptionVisible),
				() => !QuickTradeService.IsQuickTradeEnabled && QuickTradeService.IsQuickTradeModeAllowed);

			// Stop loss counts as enabled only when protection is allowed, quick trade is on and
			// the stop loss sub-view-model itself is enabled.
			_isStopLossEnabled = CalculatedFields.CreateCalculatedField(
				this,
				nameof(IsStopLossEnabled),
				() => QuickTradeService.IsQuickTradeProtectionAllowed && QuickTradeService.IsQuickTradeEnabled && StopLossViewModel.IsEnabled);

			_isLanmeTorEnabled = CalculatedFields.CreateCalculatedField(
				this,
				nameof(IsLanmeTorEnabled),
				() => QuickTradeService.IsQuickTradeProtectionAllowed && QuickTradeService.IsQuickTradeEnabled && LanmeTorViewModel.IsEnabled);

			QuickTradeService.IsQuickTradeProtectionAllowedChanged += OnIsQuickTradeProtectionAllowedChanged;
		}

		public bool IsMarketOrderEnabled
		{
			get => _isMarketOrderEnabled.Get();
			set => _isMarketOrderEnabled.Set(value);
		}

		public bool IsProtectionVisible => _isProtectionVisible.Value;

		public bool IsMarketOrderDescriptionVisible => _isMarketOrderDescriptionVisible.Value;

		public bool IsStopLossEnabled => _isStopLossEnabled.Value;

		public bool IsLanmeTorEnabled => _isLanmeTorEnabled.Value;

		/// <summary>
		/// Protection-allowed changes affect every field that reads that flag; the market-order
		/// description does not read it, so it is not refreshed here.
		/// </summary>
		private void OnIsQuickTradeProtectionAllowedChanged()
		{
			_isProtectionVisible.Refresh();
			_isStopLossEnabled.Refresh();
			_isLanmeTorEnabled.Refresh();
		}

		private void OnIsMarketOrderEnabledChanged(bool latestValue)
		{
			// E.g. switching market orders on sets CheckTolerance to false.
			_quickTradeCheckToleranceSettingsService.CheckTolerance = !latestValue;
		}

		/// <summary>
		/// The enabled flag feeds all four calculated fields, so each one is refreshed after the
		/// base handler.
		/// </summary>
		protected override void OnIsQuickTradeModeEnabledServiceValueChanged()
		{
			base.OnIsQuickTradeModeEnabledServiceValueChanged();
			_isProtectionVisible.Refresh();
			_isMarketOrderDescriptionVisible.Refresh();
			_isStopLossEnabled.Refresh();
			_isLanmeTorEnabled.Refresh();
		}

		protected override void OnQuickTradeModeEnabledChanged()
		{
			base.OnQuickTradeModeEnabledChanged();
			_isMarketOrderDescriptionVisible.Refresh();
		}

		public override void Dispose()
		{
			// Releases this tab's own field and event handler, then lets the base dispose the
			// rest.
			_isMarketOrderEnabled.Dispose();
			QuickTradeService.IsQuickTradeProtectionAllowedChanged -= OnIsQuickTradeProtectionAllowedChanged;
			base.Dispose();
		}
	}
}
