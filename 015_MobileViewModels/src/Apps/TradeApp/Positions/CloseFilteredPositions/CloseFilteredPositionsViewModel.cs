/*
 * Drives a screen that closes every open position passing a filter the user can adjust. Two
 * filtered collections are built over the same position repository. One uses the fixed filter
 * passed in. The other uses a positions filter built from that filter, which the four toggle
 * properties feed through their thread-safe fields. A change in either collection calls
 * OnCollectionChanged, which runs the subclass hook and then refreshes the "filtered/all" command
 * text and the command's enabled state. Running the command asks for confirmation, submits one
 * batch of close parameters, resets the toggles, and closes the screen once the batch succeeds.
 */
using System;
using System.ComponentModel;
using System.Linq;
using Core.Tools.Threading.SafeFields;
using Mobile.Domain.Repositories.Collections;
using Mobile.Domain.Repositories.Collections.Filtering;
using Mobile.Domain.Traders;
using Mobile.Domain.Trading.Parameters;
using Mobile.Domain.Trading.Positions;
using Mobile.Domain.Trading.TradingQueue;
using Mobile.ViewModels.Commands;
using Mobile.ViewModels.Services.Dialogs;
using Mobile.ViewModels.Services.Navigation;
using Mobile.ViewModels.Services.QuickTrade;
using Mobile.Domain.Trade.Calculations;
using Core.Container;
using Core.Tools.NotifyPropertyChanged;
using Core.Binding.Core;
using Mobile.ViewModels.Base;
using Mobile.LocalizedStrings;
using Mobile.ViewModels.Services.Analytic;
using Mobile.Domain.Promises;

namespace Mobile.ViewModels.Apps.TradeApp.Positions.CloseFilteredPositions;

/// <summary>
/// Registered as transient, so each resolution of ICloseFilteredPositionsViewModel gets its own
/// instance with its own filter state.
/// </summary>
[Export(InstanceKind.Transient, new Type[] { typeof(ICloseFilteredPositionsViewModel) })]
public class CloseFilteredPositionsViewModel : ViewModel, ICloseFilteredPositionsViewModel, INavigatableViewModel, IViewModel, INotifyPropertyChanged, ITitleProvider, IAnalyticIdProvider, IDisposable, IRepositoryItemsChangedEventListener, ICidConnectionIndependentPageViewModel
{
	private readonly IQuickTradeCheckToleranceSettingsService _checkToleranceSettingsService;

	private readonly ICalculatedField<string> _closePositionsCommandTextField;

	private readonly IClosePositionsService _closePositionsService;

	private readonly IDialogService _dialogService;

	private readonly IThreadSafeField<bool> _isBuyTradeSideSelectedField;

	private readonly IThreadSafeField<bool> _isNetPnLLosingSelectedField;

	private readonly IThreadSafeField<bool> _isNetPnLProfitableSelectedField;

	private readonly IThreadSafeField<bool> _isSellTradeSideSelectedField;

	private readonly INavigationService _navigationService;

	// Positions passing only the fixed filter. They supply the denominator of the command text and
	// the data for the default toggle values.
	protected readonly IFilteredRepositoryItemsCollection<IPosition> AllPositions;

	// Positions passing PositionsFilter, which the factory built from the fixed filter. Only these
	// are closed.
	protected readonly IFilteredRepositoryItemsCollection<IPosition> FilteredPositions;

	protected readonly IPositionsFilter PositionsFilter;

	// Each toggle starts on only if AllPositions holds at least one position of that kind. With
	// only buy positions, Buy starts on and Sell starts off. With no positions, all four start
	// off.
	private bool DefaultIsBuyTradeSideSelected => AllPositions.Any((IPosition position) => position.TradeSide == TradeSide.Buy);

	private bool DefaultIsSellTradeSideSelected => AllPositions.Any((IPosition position) => position.TradeSide == TradeSide.Sell);

	// Any sign other than Negative counts as profitable, so a zero P&L falls under Profitable. The
	// two P&L defaults test exactly opposite conditions.
	private bool DefaultIsNetPnLProfitableSelected => AllPositions.Any((IPosition position) => position.NetProfitSign != ProfitSign.Negative);

	private bool DefaultIsNetPnLLosingSelected => AllPositions.Any((IPosition position) => position.NetProfitSign == ProfitSign.Negative);

	// Setting a toggle stores the value and raises the change. The callback given to the field in
	// the constructor forwards the value to PositionsFilter, which in turn changes
	// FilteredPositions.
	public bool IsBuyTradeSideSelected
	{
		get
		{
			return _isBuyTradeSideSelectedField.Get();
		}
		set
		{
			_isBuyTradeSideSelectedField.Set(value, "IsBuyTradeSideSelected");
		}
	}

	public bool IsSellTradeSideSelected
	{
		get
		{
			return _isSellTradeSideSelectedField.Get();
		}
		set
		{
			_isSellTradeSideSelectedField.Set(value, "IsSellTradeSideSelected");
		}
	}

	public bool IsNetPnLProfitableSelected
	{
		get
		{
			return _isNetPnLProfitableSelectedField.Get();
		}
		set
		{
			_isNetPnLProfitableSelectedField.Set(value, "IsNetPnLProfitableSelected");
		}
	}

	public bool IsNetPnLLosingSelected
	{
		get
		{
			return _isNetPnLLosingSelectedField.Get();
		}
		set
		{
			_isNetPnLLosingSelectedField.Set(value, "IsNetPnLLosingSelected");
		}
	}

	public IMobileCommand ClosePositionsCommand { get; }

	public string ClosePositionsCommandText => _closePositionsCommandTextField.Value;

	public string AnalyticScreenId => "ClosePositions";

	public string Title => MobileStrings.ClosePositions;

	public CloseFilteredPositionsViewModel(IRepositoryItemsFilter<IPosition> allPositionsFilter, Func<IRepositoryItemsFilter<IPosition>, IPositionsFilter> positionsFilterFactory, IPositionRepository positionRepository, IFilteredRepositoryItemsCollectionFactory filteredRepositoryItemsCollectionFactory, IClosePositionsService closePositionsService, IQuickTradeCheckToleranceSettingsService checkToleranceSettingsService, IMobileRelayCommandFactory mobileRelayCommandFactory, IDialogService dialogService, INavigationService navigationService)
	{
		// The filter must exist before FilteredPositions and the toggle fields are created,
		// because both refer to it.
		PositionsFilter = positionsFilterFactory(allPositionsFilter);
		_closePositionsService = closePositionsService;
		_checkToleranceSettingsService = checkToleranceSettingsService;
		_dialogService = dialogService;
		_navigationService = navigationService;
		AllPositions = filteredRepositoryItemsCollectionFactory.Create(positionRepository.Positions, allPositionsFilter);
		FilteredPositions = filteredRepositoryItemsCollectionFactory.Create(positionRepository.Positions, (IRepositoryItemsFilter<IPosition>)PositionsFilter);
		_isBuyTradeSideSelectedField = ThreadSafeFields.CreateMutable<bool>(this, (bool value) => PositionsFilter.IsBuyTradeSideSelected = value);
		_isSellTradeSideSelectedField = ThreadSafeFields.CreateMutable<bool>(this, (bool value) => PositionsFilter.IsSellTradeSideSelected = value);
		_isNetPnLProfitableSelectedField = ThreadSafeFields.CreateMutable<bool>(this, (bool value) => PositionsFilter.IsNetPnLProfitableSelected = value);
		_isNetPnLLosingSelectedField = ThreadSafeFields.CreateMutable<bool>(this, (bool value) => PositionsFilter.IsNetPnLLosingSelected = value);
		// The initial text is computed at once from both collections, so the collections must
		// already be created by this point.
		_closePositionsCommandTextField = CalculatedFields.CreateCalculatedField<string>(this, "ClosePositionsCommandText", GetClosePositionsCommandText, GetClosePositionsCommandText());
		// The command is enabled only while at least one position passes the filter, and it is
		// disabled while it executes.
		ClosePositionsCommand = mobileRelayCommandFactory.Create(ClosePositions, () => FilteredPositions.Any(), disableWhileExecuting: true);
		// Listeners are attached before the defaults are applied, so toggle changes made during
		// construction already update the text and the command state.
		AllPositions.ChangedEvent.AddListener(this, true);
		FilteredPositions.ChangedEvent.AddListener(this, true);
		SetDefaultFilterValues();
	}

	// Called for changes in either collection. The subclass hook runs first, then the command text
	// and CanExecute are refreshed.
	public void OnCollectionChanged()
	{
		OnFilteredPositionsChanged();
		UpdateClosePositionsCommandState();
	}

	protected virtual void OnFilteredPositionsChanged()
	{
	}

	private void UpdateClosePositionsCommandState()
	{
		_closePositionsCommandTextField.Refresh();
		ClosePositionsCommand.RaiseCanExecuteChanged();
	}

	private string GetClosePositionsCommandText()
	{
		// If 3 of 10 positions pass the filter, "3/10" is inserted into the localized template.
		int count = FilteredPositions.Count();
		int count2 = AllPositions.Count();
		return string.Format(MobileStrings.CloseFilteredPositionsViewModel_ClosePositions_0, $"{count}/{count2}");
	}

	// Runs at construction and again after each close submission. The defaults are recomputed from
	// the current AllPositions, and then subclasses get the OnReset hook.
	private void SetDefaultFilterValues()
	{
		IsBuyTradeSideSelected = DefaultIsBuyTradeSideSelected;
		IsSellTradeSideSelected = DefaultIsSellTradeSideSelected;
		IsNetPnLProfitableSelected = DefaultIsNetPnLProfitableSelected;
		IsNetPnLLosingSelected = DefaultIsNetPnLLosingSelected;
		OnReset();
	}

	protected virtual void OnReset()
	{
	}

	private async void ClosePositions()
	{
		// Proceeds only if the dialog succeeded with a true result. A cancel or a failed dialog
		// leaves everything unchanged.
		if (!(await _dialogService.ShowConfirmationAsync(MobileStrings.Positions_CloseAllConfirmationTitle, MobileStrings.Positions_CloseAllConfirmationText, MobileStrings.Yes, MobileStrings.Cancel)).SucceededWith(true))
		{
			return;
		}
		// ToArray takes a snapshot now. Without it, the lazy Select would run after
		// SetDefaultFilterValues below and could change which positions are closed.
		ClosePositionParameter[] array = FilteredPositions.Select(delegate(IPosition position)
		{
			// Each parameter asks for the position's estimated close price as the desired VWAP. It
			// also reads the tolerance setting as it stands at this moment.
			ClosePositionParameter closePositionParameter = new ClosePositionParameter(position, "tradeWatch_Close", VwapCalculationMode.AllVolume)
			{
				DesiredVwap = position.EstimatedClosePrice,
				CheckTolerance = _checkToleranceSettingsService.CheckTolerance
			};
			return closePositionParameter;
		}).ToArray();
		// The batch is not awaited, so the filter reset runs right after submission. The screen
		// closes only if the batch succeeds.
		_closePositionsService.ClosePositionsAsync(array).OnSuccess(CloseScreen);
		SetDefaultFilterValues();
	}

	private void CloseScreen(PromiseResult _)
	{
		// Passes this instance to navigation, which tries to dispose it and close the screen.
		_navigationService.TryDisposeAndClose(this);
	}

	// Listeners are removed before the collections are disposed, so no change notification reaches
	// a half-disposed instance.
	public override void Dispose()
	{
		AllPositions.ChangedEvent.RemoveListener(this);
		FilteredPositions.ChangedEvent.RemoveListener(this);
		AllPositions.Dispose();
		FilteredPositions.Dispose();
		_isBuyTradeSideSelectedField.Dispose();
		_isSellTradeSideSelectedField.Dispose();
		_isNetPnLLosingSelectedField.Dispose();
		_isNetPnLProfitableSelectedField.Dispose();
		ClosePositionsCommand.Dispose();
		base.Dispose();
	}
}
