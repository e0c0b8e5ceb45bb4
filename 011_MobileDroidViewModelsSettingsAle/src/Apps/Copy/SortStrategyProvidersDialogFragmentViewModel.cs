/*
 * Backs the sort dialog of the strategy list. Four commands each pick one sort order, and Cancel
 * only closes. A sort command reads the current filter settings as an immutable value. It applies
 * a copy carrying the new sort type only when that type differs, and it closes the dialog either
 * way.
 */
using Core.Binding.Core;
using Core.Container;
using Mobile.Domain.Copy.StrategyProviders;
using Mobile.Domain.Copy.StrategyProviders.Filter;
using Mobile.LocalizedStrings;
using Mobile.ViewModels.Commands;
using Mobile.ViewModels.Dialogs.Base;
using Mobile.ViewModels.Services.Analytic;
using Mobile.ViewModels.Services.Navigation;

namespace Mobile.Droid.ViewModels.Apps.Copy
{
	/// <summary>
	/// Sort order of the strategy list: each command applies its order to the filter settings in
	/// use and closes the dialog; Cancel closes it and keeps the order.
	/// </summary>
	[Export(InstanceKind.PerDependency, typeof(SortStrategyProvidersDialogFragmentViewModel))]
	public sealed class SortStrategyProvidersDialogFragmentViewModel : DialogViewModelBase
	{
		private readonly IStrategyProvidersFilterSettingsStorage _settingsStorage;
		private readonly INavigationService _navigationService;

		public SortStrategyProvidersDialogFragmentViewModel(
			IStrategyProvidersFilterSettingsStorage settingsStorage,
			INavigationService navigationService,
			IMobileRelayCommandFactory mobileRelayCommandFactory)
		{
			_settingsStorage = settingsStorage;
			_navigationService = navigationService;

			// Each lambda captures its own sort type, so the four commands share one SortBy
			// method.
			SortByRankCommand = mobileRelayCommandFactory.Create(() => SortBy(StrategyProvidersSortingType.Rank));
			SortByRoiCommand = mobileRelayCommandFactory.Create(() => SortBy(StrategyProvidersSortingType.Roi));
			SortByCopiersCommand = mobileRelayCommandFactory.Create(() => SortBy(StrategyProvidersSortingType.Copiers));
			SortByCopyingCapitalCommand = mobileRelayCommandFactory.Create(() => SortBy(StrategyProvidersSortingType.CopyingCapitals));
			CancelCommand = mobileRelayCommandFactory.Create(() => _navigationService.TryDisposeAndClose(this));
		}

		public override string Title => MobileStrings.SortBy;

		public override string AnalyticScreenId => AnalyticScreen.StrategyProvidersSortingDialog;

		public IMobileCommand SortByRankCommand { get; }

		public IMobileCommand SortByRoiCommand { get; }

		public IMobileCommand SortByCopiersCommand { get; }

		public IMobileCommand SortByCopyingCapitalCommand { get; }

		public IMobileCommand CancelCommand { get; }

		private void SortBy(StrategyProvidersSortingType sortingType)
		{
			// The immutable value lets the with expression below copy every other setting and
			// change only SortingType.
			var current = _settingsStorage.CurrentSettings.ToImmutable();
			// Picking the order already in use skips ApplySorting. For example, choosing Rank
			// while Rank is active only closes the dialog.
			if (current.SortingType != sortingType)
			{
				_settingsStorage.ApplySorting(current with { SortingType = sortingType });
			}

			// Reached on both paths, so every sort command ends the dialog.
			_navigationService.TryDisposeAndClose(this);
		}
	}
}
