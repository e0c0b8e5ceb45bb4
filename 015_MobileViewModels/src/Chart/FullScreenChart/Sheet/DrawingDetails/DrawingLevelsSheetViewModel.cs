using Core.Container;
using Core.Tools.Extensions;
using Mobile.Domain.Drawings;
using Mobile.ViewModels.Base;
using Mobile.ViewModels.Chart.Drawings.DrawingSettings.Levels;
using Mobile.ViewModels.Instrumentation.Collections;

namespace Mobile.ViewModels.Chart.FullScreenChart.Sheet.DrawingDetails;

/// <summary>
/// The levels sheet of the selected drawing, and its price/time levels sheet: both list the rows the levels factory
/// gives for the drawing (one row a level; a Fibonacci fan's price and time levels under their group headers), built
/// again whenever the selected drawing changes.
/// </summary>
[Export(InstanceKind.NewInstance, typeof(IDrawingLevelsSheetViewModel), typeof(IPriceTimeLevelsSheetViewModel))]
public sealed class DrawingLevelsSheetViewModel : ViewModel, IDrawingLevelsSheetViewModel, IPriceTimeLevelsSheetViewModel
{
    private readonly IThreadSafeChartContext _threadSafeChartContext;
    private readonly IMainThreadDrawingRepository _mainThreadDrawingRepository;
    private readonly IDrawingLevelsViewModelFactory _drawingLevelsViewModelFactory;
    private IDrawingLevelViewModel[] _levelViewModels = [];
    private IUIThreadCollection<IDrawingLevelViewModel>? _levels;

    public DrawingLevelsSheetViewModel(IThreadSafeChartContext threadSafeChartContext,
        IMainThreadDrawingRepository mainThreadDrawingRepository, IDrawingLevelsViewModelFactory drawingLevelsViewModelFactory)
    {
        _threadSafeChartContext = threadSafeChartContext;
        _mainThreadDrawingRepository = mainThreadDrawingRepository;
        _drawingLevelsViewModelFactory = drawingLevelsViewModelFactory;
        _threadSafeChartContext.SelectedDrawingIdContext.ChangedInMainThread += RefreshLevels;
    }

    /// <summary>
    /// Null while no drawing is selected.
    /// </summary>
    public IUIThreadCollection<IDrawingLevelViewModel>? Levels
    {
        get => _levels;
        private set => SetProperty(ref _levels, value);
    }

    public void Initialize()
    {
        RefreshLevels();
    }

    private void RefreshLevels()
    {
        ClearLevels();
        var selectedDrawingId = _threadSafeChartContext.SelectedDrawingIdContext.MainThreadValue;
        var drawing = _mainThreadDrawingRepository.Items.FirstOrDefault(d => d.InstanceId == selectedDrawingId);
        if (drawing is null)
        {
            return;
        }

        // Materialized once, so the rows shown are the rows disposed.
        _levelViewModels = _drawingLevelsViewModelFactory.CreateLevels(drawing).ToArray();
        Levels = _levelViewModels.AsUIThreadCollection();
    }

    private void ClearLevels()
    {
        var levels = Levels;
        Levels = null;
        levels?.Dispose();
        _levelViewModels.DisposeAll();
        _levelViewModels = [];
    }

    public override void Dispose()
    {
        _threadSafeChartContext.SelectedDrawingIdContext.ChangedInMainThread -= RefreshLevels;
        ClearLevels();
        base.Dispose();
    }
}
