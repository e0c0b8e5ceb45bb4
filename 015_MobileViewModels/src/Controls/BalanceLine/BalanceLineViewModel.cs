/*
 * Base view model for the balance line. It combines several visibility sources into IsVisible and
 * IsVisibleOnMainMenu, mirrors the state manager's current state, tab count and selected index,
 * and exposes commands that move the state manager to the next or previous page. It creates the
 * five page view models through the injected factories and owns them, disposing them along with
 * itself. Each exposed value is a calculated field, and each event handler refreshes only the
 * fields that read the source that changed.
 */
using Core.Binding.Core;
using Core.Tools;
using Core.Tools.Extensions;
using Core.Tools.NotifyPropertyChanged;
using Core.Tools.Threading.SafeFields;
using Mobile.Domain.Parameters;
using Mobile.ViewModels.Apps.TradeApp.Bonuses;
using Mobile.ViewModels.Base;
using Mobile.ViewModels.Commands;
using System;

namespace Mobile.ViewModels.Controls.BalanceLine
{
	public abstract class BalanceLineViewModel : ViewModel, IBalanceLineViewModel
	{
		private readonly IBalanceLineShowStatusPanelSettingReporterService _balanceLineShowStatusPanelSettingReporterService;
		private readonly IBalanceLineVisibilityService _balanceLineVisibilityService;
		private readonly IBalanceLineVisibleOnCurrentScreenService _balanceLineVisibleOnCurrentScreenService;
		private readonly IBrokerConfigurationRepository _brokerConfigurationRepository;
		private readonly ICalculatedField<bool> _isVisibleField;
		private readonly ICalculatedField<bool> _isVisibleOnMainMenuField;
		private readonly IKeyboardBasedHideBalanceLineValueSource _keyboardBasedHideBalanceLineValueSource;
		private readonly ICalculatedField<int> _selectedTabIndex;
		private readonly ICalculatedField<BalanceLineState> _stateField;
		private readonly IBalanceLineStateManager _stateManager;
		private readonly ICalculatedField<int> _tabsCountField;

		protected BalanceLineViewModel(IBalanceLineVisibilityService balanceLineVisibilityService, IBalanceLineVisibleOnCurrentScreenService balanceLineVisibleOnCurrentScreenService,
			IBalanceLineShowStatusPanelSettingReporterService balanceLineShowStatusPanelSettingReporterService, IKeyboardBasedHideBalanceLineValueSource keyboardBasedHideBalanceLineValueSource,
			IBrokerConfigurationRepository brokerConfigurationRepository, IBalanceLineStateManager stateManager, Func<IBalancePageViewModel> balancePageViewModelFactory,
			Func<IBalanceInUsdPageViewModel> balanceInUsdPageViewModelFactory, Func<IFreeMarginPageViewModel> freeMarginPageViewModelFactory, Func<ITradingSessionsPageViewModel> tradingSessionsPageViewModelFactory,
			Func<IBonusesPageViewModel> bonusesPageViewModelFactory)
		{
			_balanceLineVisibilityService = balanceLineVisibilityService;
			_balanceLineVisibleOnCurrentScreenService = balanceLineVisibleOnCurrentScreenService;
			_balanceLineShowStatusPanelSettingReporterService = balanceLineShowStatusPanelSettingReporterService;
			_keyboardBasedHideBalanceLineValueSource = keyboardBasedHideBalanceLineValueSource;
			_brokerConfigurationRepository = brokerConfigurationRepository;
			_stateManager = stateManager;

			// The selected tab is the current state's position in the States list; for States [A,
			// B, C] with State B, it is 1. It depends on both State and States, so both state
			// handlers refresh it.
			_selectedTabIndex = CalculatedFields.CreateCalculatedField(this, nameof(SelectedTabIndex),
				() => _stateManager.States.IndexOf(_stateManager.State));

			_stateField = CalculatedFields.CreateCalculatedField(this, nameof(State), () => _stateManager.State);

			// Visible only when the visibility service and the current-screen service both report
			// visible, the status panel setting is on, and the keyboard source is not asking to
			// hide the line. The shown setting service asserts the main thread when the setting is
			// read, so this field must be computed there.
			_isVisibleField = CalculatedFields.CreateCalculatedField(this, nameof(IsVisible), () => _balanceLineVisibilityService.IsVisible &&
				_balanceLineVisibleOnCurrentScreenService.IsVisible && _balanceLineShowStatusPanelSettingReporterService.ShowStatusPanelSetting &&
				!_keyboardBasedHideBalanceLineValueSource.Value);

			// The main-menu variant swaps the current-screen check for the broker's bottom-menu
			// flag; every other condition matches IsVisible.
			_isVisibleOnMainMenuField = CalculatedFields.CreateCalculatedField(this, nameof(IsVisibleOnMainMenu), () => _balanceLineVisibilityService.IsVisible &&
				_brokerConfigurationRepository.CurrentBrokerConfiguration.IsBottomMenuEnabled && _balanceLineShowStatusPanelSettingReporterService.ShowStatusPanelSetting &&
				!_keyboardBasedHideBalanceLineValueSource.Value);

			_tabsCountField = CalculatedFields.CreateCalculatedField(this, nameof(TabsCount), () => _stateManager.States.Length);

			BalancePageViewModel = balancePageViewModelFactory();
			BalanceInUsdPageViewModel = balanceInUsdPageViewModelFactory();
			FreeMarginPageViewModel = freeMarginPageViewModelFactory();
			TradingSessionsPageViewModel = tradingSessionsPageViewModelFactory();
			BonusesPageViewModel = bonusesPageViewModelFactory();

			SwitchToNextPageCommand = new MobileRelayCommand(GoToNextPage);
			SwitchToPreviousPageCommand = new MobileRelayCommand(GoToPreviousPage);

			// Every visibility input feeds both visibility fields, so each of these routes ends in
			// OnVisibilityChanged. Broker configuration changes reach only the main-menu field.
			_balanceLineVisibilityService.IsVisibleChanged += OnVisibilityChanged;
			_balanceLineVisibleOnCurrentScreenService.IsVisibleChanged += OnVisibilityChanged;
			_balanceLineShowStatusPanelSettingReporterService.ShowStatusPanelSettingChanged += OnVisibilityChanged;
			_keyboardBasedHideBalanceLineValueSource.Invalidated += KeyboardBasedHideBalanceLineValueSourceOnInvalidated;
			_stateManager.Changed += OnStateChanged;
			_stateManager.StatesChanged += OnStatesChanged;
			_brokerConfigurationRepository.CurrentBrokerConfigurationChanged += OnCurrentBrokerConfigurationChanged;
		}

		public IBalancePageViewModel BalancePageViewModel { get; }

		public IBalanceInUsdPageViewModel BalanceInUsdPageViewModel { get; }

		public IFreeMarginPageViewModel FreeMarginPageViewModel { get; }

		public ITradingSessionsPageViewModel TradingSessionsPageViewModel { get; }

		public IBonusesPageViewModel BonusesPageViewModel { get; }

		public IMobileCommand SwitchToNextPageCommand { get; }

		public BalanceLineState State => _stateField.Value;

		public int TabsCount => _tabsCountField.Value;

		public int SelectedTabIndex => _selectedTabIndex.Value;

		public IMobileCommand SwitchToPreviousPageCommand { get; }

		public bool IsVisible => _isVisibleField.Value;

		public bool IsVisibleOnMainMenu => _isVisibleOnMainMenuField.Value;

		/// <summary>
		/// Only the main-menu field reads the broker configuration, so IsVisible is left alone
		/// here.
		/// </summary>
		private void OnCurrentBrokerConfigurationChanged()
		{
			_isVisibleOnMainMenuField.Refresh();
		}

		private void KeyboardBasedHideBalanceLineValueSourceOnInvalidated()
		{
			OnVisibilityChanged();
		}

		/// <summary>
		/// A new States list can change both the tab count and where the current state sits in the
		/// list.
		/// </summary>
		private void OnStatesChanged()
		{
			_tabsCountField.Refresh();
			_selectedTabIndex.Refresh();
		}

		private void OnStateChanged()
		{
			_stateField.Refresh();
			_selectedTabIndex.Refresh();
		}

		/// <summary>
		/// The commands only delegate to the state manager. The exposed State and SelectedTabIndex
		/// change only when its Changed event reaches OnStateChanged.
		/// </summary>
		private void GoToNextPage()
		{
			_stateManager.NextPage();
		}

		private void GoToPreviousPage()
		{
			_stateManager.PreviousPage();
		}

		private void OnVisibilityChanged()
		{
			_isVisibleField.Refresh();
			_isVisibleOnMainMenuField.Refresh();
		}

		/// <summary>
		/// Detaches every handler added in the constructor, then disposes the two commands and the
		/// five owned page view models, and finally the base.
		/// </summary>
		public override void Dispose()
		{
			_balanceLineVisibilityService.IsVisibleChanged -= OnVisibilityChanged;
			_balanceLineVisibleOnCurrentScreenService.IsVisibleChanged -= OnVisibilityChanged;
			_balanceLineShowStatusPanelSettingReporterService.ShowStatusPanelSettingChanged -= OnVisibilityChanged;
			_keyboardBasedHideBalanceLineValueSource.Invalidated -= KeyboardBasedHideBalanceLineValueSourceOnInvalidated;
			_brokerConfigurationRepository.CurrentBrokerConfigurationChanged -= OnCurrentBrokerConfigurationChanged;
			_stateManager.StatesChanged -= OnStatesChanged;
			_stateManager.Changed -= OnStateChanged;

			SwitchToNextPageCommand.Dispose();
			SwitchToPreviousPageCommand.Dispose();
			BalancePageViewModel.Dispose();
			BalanceInUsdPageViewModel.Dispose();
			FreeMarginPageViewModel.Dispose();
			TradingSessionsPageViewModel.Dispose();
			BonusesPageViewModel.Dispose();

			base.Dispose();
		}
	}
}
