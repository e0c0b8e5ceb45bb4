/*
 * Represents one tab of the chart colors sheet. It holds the parameter rows that the sheet element
 * factory builds for its tab and keeps at most one row selected. RefreshParameters clears the old
 * rows, adds new ones, subscribes to each row's Tapped event and selects the first row. Tapping a
 * row moves the selection to that row. ClearParameters, which Dispose also uses, unsubscribes and
 * disposes every row.
 */
using System.Linq;
using Core.Tools.Extensions;
using Mobile.Domain.Chart;
using Mobile.ViewModels.Base.Tabs;
using Mobile.ViewModels.Instrumentation.Collections;

namespace Mobile.ViewModels.Chart.FullScreenChart.Sheet.ColorSettings;

public sealed class ChartColorSettingsTabViewModel : TabViewModel, IChartColorSettingsTabViewModel
{
    private readonly IChartColorsParametersSheetElementCollectionFactory _parametersSheetElementCollectionFactory;
    private readonly Core.Tools.Collections.FastObservableCollection<IChartColorsParameterViewModel> _parameterViewModelCollection;
    private readonly ChartColorsTabs _tabParameter;
    private IChartColorsParameterViewModel? _selectedParameter;

    public ChartColorSettingsTabViewModel(ChartColorsTabs tabParameter,
        IChartColorsParametersSheetElementCollectionFactory parametersSheetElementCollectionFactory)
    {
        _tabParameter = tabParameter;
        _parametersSheetElementCollectionFactory = parametersSheetElementCollectionFactory;

        _parameterViewModelCollection = new Core.Tools.Collections.FastObservableCollection<IChartColorsParameterViewModel>();
        // The UI binds to Parameters, a UI-thread wrapper over the private collection that this
        // class fills and clears.
        Parameters = _parameterViewModelCollection.AsUIThreadCollection();
        RefreshParameters();
    }

    public UIThreadCollection<IChartColorsParameterViewModel> Parameters { get; }

    public IChartColorsParameterViewModel? SelectedParameter
    {
        get => _selectedParameter;
        private set => SetProperty(ref _selectedParameter, value);
    }

    public override string Title => _tabParameter.GetTabTitle();

    public override string AnalyticScreenId => $"ChartColorSettingsTab {_tabParameter}";

    private void RefreshParameters()
    {
        ClearParameters();

        var sheetElements = _parametersSheetElementCollectionFactory.Create(_tabParameter);
        // The factory builds rows with yield return, so the row view models are created while
        // AddRange enumerates the sequence.
        _parameterViewModelCollection.AddRange(sheetElements);
        foreach (var parameterViewModel in _parameterViewModelCollection)
        {
            parameterViewModel.Tapped += UpdateSelectedParameterViewModel;
        }

        // FirstOrDefault returns null for a tab with no rows, which leaves nothing selected.
        UpdateSelectedParameterViewModel(_parameterViewModelCollection.FirstOrDefault());
    }

    private void ClearParameters()
    {
        // The selection is dropped before the rows are disposed, so SelectedParameter never points
        // at a disposed row.
        SelectedParameter = null;
        foreach (var parameterViewModel in _parameterViewModelCollection)
        {
            parameterViewModel.Tapped -= UpdateSelectedParameterViewModel;
            parameterViewModel.DisposeIfDisposable();
        }

        _parameterViewModelCollection.Clear();
    }

    /// <summary>
    /// IsSelected is cleared on the previous row before it is set on the new one, so at most one
    /// row is flagged. Passing null only deselects.
    /// </summary>
    private void UpdateSelectedParameterViewModel(IChartColorsParameterViewModel? parameterViewModel)
    {
        if (SelectedParameter is not null)
        {
            SelectedParameter.IsSelected = false;
        }

        SelectedParameter = parameterViewModel;
        if (SelectedParameter is not null)
        {
            SelectedParameter.IsSelected = true;
        }
    }

    public override void Dispose()
    {
        ClearParameters();
        base.Dispose();
    }
}
