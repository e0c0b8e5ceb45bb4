/*
 * Drives the tools panel of a plain selected drawing from two shared values: the selected sheet
 * and the selected drawing. It derives from ChartDrawingToolsPanelViewModel, which supplies
 * SelectedDrawing, GetSelectedDrawing, Subscribe and the repository. Three calculated flags show
 * which sheet is open and whether a drawing is selected; the sheet buttons toggle the selected
 * sheet. Duplicate and remove act on the drawing looked up at execution time. The drawings command
 * pushes a new drawing list aimed at the selection. The constructor subscribes and then runs both
 * change handlers once, so flags and command states match the state at creation.
 */
using System.Reactive;
using Core.Binding.Core;
using Core.Tools.Threading.SafeFields;
using Mobile.AlgoModel.Chart;
using Mobile.Domain.Account;
using Mobile.Domain.Context;
using Mobile.Domain.Drawings;
using Mobile.Domain.User;
using Mobile.ViewModels.Base;
using Mobile.ViewModels.Apps.TradeApp.PriceAlerts;
using Mobile.ViewModels.Chart.Drawings;
using Mobile.ViewModels.Commands.Navigation;
using Mobile.ViewModels.Services.Dialogs;
using Mobile.ViewModels.Services.Navigation;

namespace Mobile.ViewModels.Chart.FullScreenChart.ToolsPanel.Drawings.Coordinates;

/// <summary>
/// Tools panel of the drawing selected on the chart: toggles its settings and coordinates sheets,
/// duplicates it, removes it, or opens the chart's drawings list at it. The remaining services of the factory's call
/// are not used here.
/// </summary>
public sealed class ChartDrawingCoordinatesToolsPanelViewModel : ChartDrawingToolsPanelViewModel<IMainThreadDrawing>,
    IChartDrawingCoordinatesToolsPanelViewModel
{
    /// <summary>
    /// True only while DrawingDetails is the selected sheet; refreshed by OnSelectedSheetChanged.
    /// </summary>
    private readonly ICalculatedField<bool> _isSettingsSelectedField;
    private readonly ICalculatedField<bool> _isCoordinatesSelectedField;
    /// <summary>
    /// Refreshed together with the Duplicate and Remove can-execute states in
    /// RefreshCalculatedFields.
    /// </summary>
    private readonly ICalculatedField<bool> _hasSelectedDrawingField;

    public ChartDrawingCoordinatesToolsPanelViewModel(IThreadSafeChartContext threadSafeChartContext,
        IMainThreadDrawingRepository mainThreadDrawingRepository, IChartFramePeriodContext chartFramePeriodContext,
        IChartJsonContext chartJsonContext, ISymbolContext symbolContext, INavigationService navigationService,
        INavigationCommandFactory navigationCommandFactory, IDialogService dialogService,
        ICurrentTraderAccountProvider currentTraderAccountProvider,
        ISharingStatusDetectionService sharingStatusDetectionService,
        Func<IChartPriceAlertsViewModel> chartPriceAlertsViewModelFactory,
        IDrawingCollectionViewModelFactory drawingCollectionViewModelFactory)
        : base(threadSafeChartContext, mainThreadDrawingRepository)
    {
        _isSettingsSelectedField = CalculatedFields.CreateCalculatedField(this, nameof(IsSettingsSelected),
            () => IsSheetOpen(ChartSheetKind.DrawingDetails));
        _isCoordinatesSelectedField = CalculatedFields.CreateCalculatedField(this, nameof(IsCoordinatesSelected),
            () => IsSheetOpen(ChartSheetKind.DrawingCoordinates));
        _hasSelectedDrawingField = CalculatedFields.CreateCalculatedField(this, nameof(HasSelectedDrawing),
            () => SelectedDrawing != null);

        SettingsCommand = navigationCommandFactory.Create(() => ToggleSheet(ChartSheetKind.DrawingDetails));
        CoordinatesCommand = navigationCommandFactory.Create(() => ToggleSheet(ChartSheetKind.DrawingCoordinates));
        // The can-execute check enables the button. DuplicateDrawing looks the drawing up again
        // because it may be gone by the time the command runs.
        DuplicateCommand = navigationCommandFactory.Create(DuplicateDrawing, () => SelectedDrawing != null);
        RemoveCommand = navigationCommandFactory.Create(RemoveDrawing, () => SelectedDrawing != null);
        DrawingsCommand = navigationCommandFactory.Create(() =>
        {
            // A new list is created on every tap and shares this panel's drawing repository.
            var drawings = drawingCollectionViewModelFactory.Create(MainThreadDrawingRepository, chartFramePeriodContext, chartJsonContext);
            ((IInitializableViewModel)drawings).InitializeAsync(new DrawingCollectionViewModelParameter
            {
                SymbolName = symbolContext.Value.Name,
                DrawingId = SelectedDrawing?.InstanceId
            });
            navigationService.Push(drawings);
        });

        // Runs after every field and command exists, because the handlers refresh fields and raise
        // can-execute on commands.
        Subscribe();
        // Initial sync: without these two calls the flags and command states would keep their
        // defaults until the first change event.
        OnSelectedDrawingIdContextChanged(Unit.Default);
        OnSelectedSheetChanged(Unit.Default);
    }

    public bool IsSettingsSelected => _isSettingsSelectedField.Value;

    public bool IsCoordinatesSelected => _isCoordinatesSelectedField.Value;

    public bool HasSelectedDrawing => _hasSelectedDrawingField.Value;

    public IMobileCommand SettingsCommand { get; }

    public IMobileCommand CoordinatesCommand { get; }

    public IMobileCommand DuplicateCommand { get; }

    public IMobileCommand RemoveCommand { get; }

    public IMobileCommand DrawingsCommand { get; }

    /// <summary>
    /// Compares against the main-thread value, which the command handlers and refreshes read
    /// consistently.
    /// </summary>
    private bool IsSheetOpen(ChartSheetKind sheetKind) =>
        ThreadSafeChartContext.SelectedSheetContext.MainThreadValue == sheetKind;

    /// <summary>
    /// Tapping the button of the open sheet closes it.
    /// </summary>
    private void ToggleSheet(ChartSheetKind sheetKind) =>
        ThreadSafeChartContext.SelectedSheetContext.SetValue(IsSheetOpen(sheetKind) ? null : sheetKind);

    private void DuplicateDrawing()
    {
        // A null result makes the duplicate a no-op.
        var drawing = GetSelectedDrawing();
        if (drawing != null)
            MainThreadDrawingRepository.DuplicateDrawing(drawing.InstanceId);
    }

    private void RemoveDrawing()
    {
        var drawing = GetSelectedDrawing();
        // Nothing is closed or cleared when no drawing is selected.
        if (drawing == null)
            return;

        // A sheet of the removed drawing would have nothing left to show.
        if (IsSheetOpen(ChartSheetKind.DrawingDetails) || IsSheetOpen(ChartSheetKind.DrawingCoordinates))
            ThreadSafeChartContext.SelectedSheetContext.SetValue(null);

        // The drawing is removed after its sheet is closed and before the selection is cleared.
        MainThreadDrawingRepository.Remove(drawing);
        // Nothing is selected any more, so the main tools panel shows again.
        ThreadSafeChartContext.SelectedDrawingIdContext.SetValue(null);
        ThreadSafeChartContext.SelectedToolsPanelContext.SetValue(SelectedToolsPanel.Main);
    }

    /// <summary>
    /// Runs when the selected drawing changes. Raising CanExecuteChanged makes bound Duplicate and
    /// Remove buttons re-query their can-execute checks.
    /// </summary>
    protected override void RefreshCalculatedFields()
    {
        _hasSelectedDrawingField.Refresh();
        DuplicateCommand.RaiseCanExecuteChanged();
        RemoveCommand.RaiseCanExecuteChanged();
    }

    /// <summary>
    /// The Unit argument carries no data, which lets the constructor pass Unit.Default.
    /// </summary>
    protected override void OnSelectedSheetChanged(Unit _)
    {
        _isSettingsSelectedField.Refresh();
        _isCoordinatesSelectedField.Refresh();
    }

    /// <summary>
    /// Disposes the commands, then the calculated fields, then the base.
    /// </summary>
    public override void Dispose()
    {
        SettingsCommand.Dispose();
        CoordinatesCommand.Dispose();
        DuplicateCommand.Dispose();
        RemoveCommand.Dispose();
        DrawingsCommand.Dispose();
        _isSettingsSelectedField.Dispose();
        _isCoordinatesSelectedField.Dispose();
        _hasSelectedDrawingField.Dispose();
        base.Dispose();
    }
}
