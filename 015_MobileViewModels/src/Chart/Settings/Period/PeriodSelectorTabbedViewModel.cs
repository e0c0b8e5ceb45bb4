/*
 * Builds and runs a tabbed period picker over one chart's frame period context. The page creates
 * five tabs of row view models up front, and each row keeps a back reference to the page. Row
 * commands are routed through the page's Select and ToggleFavorite. When the context reports a
 * period change on the main thread, every row re-raises IsSelected. Disposal flows downward: the
 * page unsubscribes, then disposes its tabs, and each tab disposes its rows.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using Core.Binding.Core;
using Core.Container;
using Core.Tools.Cancellation;
using Core.Tools.Threading.Dispatcher;
using Mobile.AlgoModel.Chart;
using Mobile.Domain;
using Mobile.Domain.Chart;
using Mobile.Domain.ChartFrames;
using Mobile.Domain.Localization;
using Mobile.Domain.TickCharts;
using Mobile.LocalizedStrings;
using Mobile.ViewModels.Base.Tabs;
using Mobile.ViewModels.Chart.Commands;
using Mobile.ViewModels.Commands;
using Mobile.ViewModels.FluidOnBoardingRibbon;
using Mobile.ViewModels.Services.Analytic;
using Mobile.ViewModels.Services.Dialogs;
using Mobile.ViewModels.Services.Navigation;
using Mobile.ViewModels.Validation;

namespace Mobile.ViewModels.Chart.Settings.Period;

/// <summary>
/// The period selector page for one chart: a tab per kind of period, opened on the tab of the chart's current
/// period. Picking a period sets it on the chart and closes the page; a row's star adds the period to the favourites
/// (up to Constants.MaxFavoriteChartFramePeriods) or removes it. The callers' factory also hands in the chart
/// JSON context, which the page does not need.
/// </summary>
[Export(InstanceKind.Transient, typeof(IPeriodSelectorTabbedViewModel))]
public sealed class PeriodSelectorTabbedViewModel : TabbedPageViewModel<PeriodSelectorTabKind>, IPeriodSelectorTabbedViewModel
{
    /// <summary>
    /// Renko and range heights, in pips.
    /// </summary>
    private static readonly int[] BarHeights = [1, 2, 3, 5, 10, 15, 20, 25, 30, 50, 75, 100, 150, 200, 250, 500];

    /// <summary>
    /// The tabbed base reads this table through TabKindToViewModelTypeDictionary. It is kept in
    /// step with the five tab classes built in the constructor.
    /// </summary>
    private static readonly Dictionary<PeriodSelectorTabKind, Type> TabKindToViewModelType = new()
    {
        [PeriodSelectorTabKind.Standard] = typeof(PeriodSelectorStandardTabViewModel),
        [PeriodSelectorTabKind.Tick] = typeof(PeriodSelectorTickTabViewModel),
        [PeriodSelectorTabKind.Renko] = typeof(PeriodSelectorRenkoTabViewModel),
        [PeriodSelectorTabKind.Range] = typeof(PeriodSelectorRangeTabViewModel),
        [PeriodSelectorTabKind.HeikinAshi] = typeof(PeriodSelectorHeikinAshiTabViewModel),
    };

    private readonly IChartFramePeriodContext _chartFramePeriodContext;
    private readonly INavigationService _navigationService;
    private readonly IFavoriteChartFramePeriodPersistenceService _favoriteChartFramePeriodPersistenceService;
    private readonly IDialogService _dialogService;
    private readonly PeriodSelectorTabViewModel[] _tabs;

    public PeriodSelectorTabbedViewModel(
        IChartFramePeriodContext chartFramePeriodContext,
        INavigationService navigationService,
        IMobileRelayCommandFactory mobileRelayCommandFactory,
        IMainThreadDispatcher mainThreadDispatcher,
        IPrivateCancellationTokenFactory privateCancellationTokenFactory,
        Func<IFluidOnBoardingRibbonViewModel> fluidOnBoardingRibbonViewModelFactory,
        IScreenAnalyticService screenAnalyticService,
        ICurrentCultureService currentCultureService,
        IValidationAdapterFactory validationAdapterFactory,
        IFavoriteChartFramePeriodPersistenceService favoriteChartFramePeriodPersistenceService,
        IDialogService dialogService)
        : base(mainThreadDispatcher, privateCancellationTokenFactory, fluidOnBoardingRibbonViewModelFactory,
            screenAnalyticService, currentCultureService, validationAdapterFactory)
    {
        _chartFramePeriodContext = chartFramePeriodContext;
        _navigationService = navigationService;
        _favoriteChartFramePeriodPersistenceService = favoriteChartFramePeriodPersistenceService;
        _dialogService = dialogService;

        // The standard and Heikin-Ashi tabs take their periods from this shared list by runtime
        // type, in list order. The tick, Renko and range periods are generated below instead.
        var timeFrames = ChartFramePeriodsForPeriodSelector.Items;
        PeriodSelectorItemViewModel Item(ChartFramePeriod period) => new(period, this, mobileRelayCommandFactory);
        // Each tab copies its sequence into an array, so every row is created once here. Distinct
        // drops enum names that share a value, which would otherwise give duplicate tick rows.
        // Tick rows are ordered by tick count, not by declaration order. Renko and range share
        // BarHeights, so height 5, for example, yields both a Renko 5 row and a Range 5 row.
        _tabs =
        [
            new PeriodSelectorStandardTabViewModel(timeFrames.OfType<StandardTimeFramePeriod>().Select(Item)),
            new PeriodSelectorTickTabViewModel(Enum.GetValues<TickBarVolume>().Distinct()
                .Select(volume => new TickFramePeriod(volume)).OrderBy(period => period.GetTickCount()).Select(Item)),
            new PeriodSelectorRenkoTabViewModel(BarHeights.Select(height => Item(new RenkoFramePeriod(height)))),
            new PeriodSelectorRangeTabViewModel(BarHeights.Select(height => Item(new RangeFramePeriod(height)))),
            new PeriodSelectorHeikinAshiTabViewModel(timeFrames.OfType<HeikinAshiTimeFramePeriod>().Select(Item)),
        ];
        AddTabs(_tabs);
        // This is subscribed only after _tabs is assigned, so the handler never sees a null array.
        // Dispose removes it before anything else.
        _chartFramePeriodContext.UpdatedInMainThread += OnChartFramePeriodUpdated;
    }

    public override string Title => MobileStrings.AllChartPeriods;

    protected override Dictionary<PeriodSelectorTabKind, Type> TabKindToViewModelTypeDictionary => TabKindToViewModelType;

    /// <summary>
    /// Read from the context on each access, so rows compare against the chart's period at the
    /// moment they are asked.
    /// </summary>
    internal ChartFramePeriod CurrentPeriod => _chartFramePeriodContext.ChartFramePeriod;

    /// <summary>
    /// The callers ask for the default tab; the page opens on the tab of the chart's period instead.
    /// </summary>
    protected override Task InitializeAsync(TabbedViewModelInitParameters<PeriodSelectorTabKind> parameters, IPublicCancellationToken cancellationToken)
    {
        // A null parameter object is replaced so the desired tab can be set on it. When
        // CurrentPeriod is null, the base gets the callers' DesiredTabKind, or the new object's
        // default, unchanged.
        parameters ??= new TabbedViewModelInitParameters<PeriodSelectorTabKind>();
        if (CurrentPeriod != null)
            parameters.DesiredTabKind = CurrentPeriod.ToTabKind();
        return base.InitializeAsync(parameters, cancellationToken);
    }

    internal void Select(ChartFramePeriod period)
    {
        // The period is applied before TryDisposeAndClose, so the chart change does not depend on
        // whether the page actually closes.
        _chartFramePeriodContext.ChartFramePeriod = period;
        _navigationService.TryDisposeAndClose(this);
    }

    /// <summary>
    /// The persisted favourites are queried on every call and nothing is cached, so a row's
    /// IsFavorite reflects the store at the time it is read.
    /// </summary>
    internal bool IsFavorite(ChartFramePeriod period) => _favoriteChartFramePeriodPersistenceService.Items.Contains(period);

    internal void ToggleFavorite(ChartFramePeriod period)
    {
        // There are three outcomes. An existing favourite is removed even when the list is full. A
        // new period is refused with a message box once Count reaches
        // Constants.MaxFavoriteChartFramePeriods; for example, with the limit stored, adding fails
        // but removing works. Otherwise the period is added. The dialog task is not awaited, so
        // ToggleFavorite returns before the message closes.
        if (IsFavorite(period))
            _favoriteChartFramePeriodPersistenceService.RemoveFavorite(period);
        else if (_favoriteChartFramePeriodPersistenceService.Items.Count >= Constants.MaxFavoriteChartFramePeriods)
            _dialogService.ShowMessageBoxAsync(MobileStrings.YourFavoriteTimeframesPeriods, MobileStrings.YouExceedMaximumAmountOfFavouritesTimeframes, MobileStrings.OK);
        else
            _favoriteChartFramePeriodPersistenceService.AddFavorite(period);
    }

    private void OnChartFramePeriodUpdated()
    {
        // Only IsSelected is refreshed here, since rows announce IsFavorite themselves after a
        // toggle. OfType keeps only rows of this concrete class.
        foreach (var item in _tabs.SelectMany(tab => tab.Items).OfType<PeriodSelectorItemViewModel>())
            item.Refresh();
    }

    public override void Dispose()
    {
        // Unsubscribing before the tabs are disposed keeps a late period update from refreshing
        // rows whose commands are already disposed.
        _chartFramePeriodContext.UpdatedInMainThread -= OnChartFramePeriodUpdated;
        foreach (var tab in _tabs)
            tab.Dispose();
        base.Dispose();
    }
}

/// <summary>
/// A tab of the period selector: its periods, one row each.
/// </summary>
public abstract class PeriodSelectorTabViewModel(IEnumerable<IPeriodSelectorItemViewModel> items) : TabViewModel, IPeriodSelectorTabViewModel
{
    /// <summary>
    /// The page's lazy Select sequence is enumerated once here. Enumerating it again would build
    /// new row instances each time, so Refresh and Dispose would miss the shown rows.
    /// </summary>
    public IReadOnlyList<IPeriodSelectorItemViewModel> Items { get; } = items.ToArray();

    public override void Dispose()
    {
        // Only rows that implement IDisposable are disposed; the row interface does not require
        // it.
        foreach (var item in Items.OfType<IDisposable>())
            item.Dispose();
        base.Dispose();
    }
}

public sealed class PeriodSelectorStandardTabViewModel(IEnumerable<IPeriodSelectorItemViewModel> items) : PeriodSelectorTabViewModel(items)
{
    public override string Title => MobileStrings.StandardAsPluralAdjective;
    public override string AnalyticScreenId => AnalyticScreen.PeriodSelectorStandard;
}

public sealed class PeriodSelectorTickTabViewModel(IEnumerable<IPeriodSelectorItemViewModel> items) : PeriodSelectorTabViewModel(items)
{
    public override string Title => "Tick";
    public override string AnalyticScreenId => AnalyticScreen.PeriodSelectorTick;
}

public sealed class PeriodSelectorRenkoTabViewModel(IEnumerable<IPeriodSelectorItemViewModel> items) : PeriodSelectorTabViewModel(items)
{
    public override string Title => "Renko";
    public override string AnalyticScreenId => AnalyticScreen.PeriodSelectorRenko;
}

public sealed class PeriodSelectorRangeTabViewModel(IEnumerable<IPeriodSelectorItemViewModel> items) : PeriodSelectorTabViewModel(items)
{
    public override string Title => "Range";
    public override string AnalyticScreenId => AnalyticScreen.PeriodSelectorRange;
}

public sealed class PeriodSelectorHeikinAshiTabViewModel(IEnumerable<IPeriodSelectorItemViewModel> items) : PeriodSelectorTabViewModel(items)
{
    public override string Title => "Heikin-Ashi";
    public override string AnalyticScreenId => AnalyticScreen.PeriodSelectorHeikinAshi;
}

/// <summary>
/// A period row; selected while it equals the chart's period, a favourite while the favourites hold it.
/// </summary>
public sealed class PeriodSelectorItemViewModel : Base.ViewModel, IPeriodSelectorItemViewModel
{
    /// <summary>
    /// Back reference to the page. The row reads the current period and the favourites through it
    /// on every get and keeps no copy of either.
    /// </summary>
    private readonly PeriodSelectorTabbedViewModel _owner;

    internal PeriodSelectorItemViewModel(ChartFramePeriod period, PeriodSelectorTabbedViewModel owner, IMobileRelayCommandFactory mobileRelayCommandFactory)
    {
        Period = period;
        _owner = owner;
        // The lambda captures this row, so the command always selects this row's Period.
        SelectCommand = mobileRelayCommandFactory.Create(() => _owner.Select(Period));
        ToggleFavoriteCommand = mobileRelayCommandFactory.Create(ToggleFavorite);
    }

    public ChartFramePeriod Period { get; }

    public string Title => Period.ToShortName();

    /// <summary>
    /// The static Equals returns false when the current period is null instead of throwing.
    /// Otherwise it defers to the period's own Equals.
    /// </summary>
    public bool IsSelected => Equals(Period, _owner.CurrentPeriod);

    public IMobileCommand SelectCommand { get; }

    public bool IsFavorite => _owner.IsFavorite(Period);

    public IMobileCommand ToggleFavoriteCommand { get; }

    /// <summary>
    /// Only IsSelected is announced here; IsFavorite is announced by ToggleFavorite.
    /// </summary>
    internal void Refresh() => RaisePropertyChanged(nameof(IsSelected));

    private void ToggleFavorite()
    {
        _owner.ToggleFavorite(Period);
        // This is raised even when the page refused the add because the limit was reached. The
        // getter still reports false, so the binding just re-reads an unchanged value.
        RaisePropertyChanged(nameof(IsFavorite));
    }

    public override void Dispose()
    {
        SelectCommand.Dispose();
        ToggleFavoriteCommand.Dispose();
        base.Dispose();
    }
}
