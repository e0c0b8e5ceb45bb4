/*
 * Keeps the sheet's entries in step with the selected drawing id. The constructor subscribes
 * RefreshParameters to the id's main-thread changes, and Initialize must be called once for the
 * first fill, since the event fires only on later changes. Each refresh first tears the old
 * entries down through ClearParameters, then builds, wires and selects new ones. Dispose tears
 * them down and unsubscribes.
 */
using Core.Tools.Collections;
using Core.Tools.Extensions;
using Mobile.Domain.Drawings;
using Mobile.ViewModels.Chart.Drawings.DrawingSettings.ChartSheet.Parameters;
using Mobile.ViewModels.Instrumentation.Collections;
using Mobile.ViewModels.Validation;

namespace Mobile.ViewModels.Chart.FullScreenChart.Sheet.DrawingDetails;

/// <summary>
/// A sheet of icon entries for the selected drawing (the calculation settings sheet's shape): the entries are built
/// again whenever the selected drawing changes, the first one is selected, a tap selects another, and the contained
/// parameters that validate join this sheet's validation while listed.
/// </summary>
public abstract class DrawingParametersSheetViewModelBase : ViewModelWithPropagatedValidation
{
    private readonly IThreadSafeChartContext _threadSafeChartContext;
    private readonly IMainThreadDrawingRepository _mainThreadDrawingRepository;
    /// <summary>
    /// Filled and cleared only here; the UI reads it through Parameters, its UI-thread view.
    /// </summary>
    private readonly FastObservableCollection<IDrawingParametersSheetParameterViewModel> _parameters = new();
    private IDrawingParametersSheetParameterViewModel? _selectedParameter;

    protected DrawingParametersSheetViewModelBase(IThreadSafeChartContext threadSafeChartContext,
        IMainThreadDrawingRepository mainThreadDrawingRepository, IValidationAdapterFactory validationAdapterFactory)
        : base(validationAdapterFactory)
    {
        _threadSafeChartContext = threadSafeChartContext;
        _mainThreadDrawingRepository = mainThreadDrawingRepository;
        Parameters = _parameters.AsUIThreadCollection();
        _threadSafeChartContext.SelectedDrawingIdContext.ChangedInMainThread += RefreshParameters;
    }

    public UIThreadCollection<IDrawingParametersSheetParameterViewModel> Parameters { get; }

    public IDrawingParametersSheetParameterViewModel? SelectedParameter
    {
        get => _selectedParameter;
        private set => SetProperty(ref _selectedParameter, value);
    }

    public void Initialize()
    {
        RefreshParameters();
    }

    /// <summary>
    /// The entries of one drawing, each also an IDrawingParametersSheetParameterViewModelBase; none for a drawing
    /// this sheet does not serve.
    /// </summary>
    protected abstract IEnumerable<IDrawingParametersSheetParameterViewModel> CreateParameters(IMainThreadDrawing drawing);

    /// <summary>
    /// Lists nothing when no drawing's InstanceId equals the selected id, as when nothing is
    /// selected. For a found drawing, every entry is subscribed and its validating children are
    /// joined before the list is filled. The first entry then becomes selected, with IsSelected
    /// set.
    /// </summary>
    private void RefreshParameters()
    {
        ClearParameters();
        var selectedDrawingId = _threadSafeChartContext.SelectedDrawingIdContext.MainThreadValue;
        var drawing = _mainThreadDrawingRepository.Items.FirstOrDefault(d => d.InstanceId == selectedDrawingId);
        if (drawing is null)
        {
            return;
        }

        var parameters = CreateParameters(drawing).ToArray();
        // The typed foreach casts each entry and throws InvalidCastException for one that is not
        // an IDrawingParametersSheetParameterViewModelBase.
        foreach (IDrawingParametersSheetParameterViewModelBase parameter in parameters)
        {
            parameter.Tapped += OnParameterTapped;
            foreach (var contained in parameter.ContainedParameters.OfType<IViewModelWithValidation>())
            {
                AddChildrenForValidation(contained);
            }
        }

        _parameters.AddRange(parameters);
        SelectedParameter = parameters.FirstOrDefault();
        if (SelectedParameter != null)
        {
            SelectedParameter.IsSelected = true;
        }
    }

    /// <summary>
    /// Undoes each step of RefreshParameters for every listed entry, so no tap handler or
    /// validation child outlives its entry. SelectedParameter is set to null before the entries are
    /// disposed.
    /// </summary>
    private void ClearParameters()
    {
        SelectedParameter = null;
        foreach (var parameter in _parameters)
        {
            var sheetParameter = (IDrawingParametersSheetParameterViewModelBase)parameter;
            sheetParameter.Tapped -= OnParameterTapped;
            foreach (var contained in sheetParameter.ContainedParameters.OfType<IViewModelWithValidation>())
            {
                RemoveChildrenFromValidation(contained);
            }

            parameter.DisposeIfDisposable();
        }

        _parameters.Clear();
    }

    /// <summary>
    /// A tap on the entry already selected does nothing. Otherwise the old entry is deselected
    /// before the new one is selected, so at most one entry has IsSelected set.
    /// </summary>
    private void OnParameterTapped(IDrawingParametersSheetParameterViewModelBase tapped)
    {
        if (SelectedParameter == tapped)
        {
            return;
        }

        if (SelectedParameter != null)
        {
            SelectedParameter.IsSelected = false;
        }

        SelectedParameter = (IDrawingParametersSheetParameterViewModel)tapped;
        SelectedParameter.IsSelected = true;
    }

    /// <summary>
    /// Clears first, so the entries' handlers and validation children are removed before the base
    /// disposal.
    /// </summary>
    public override void Dispose()
    {
        ClearParameters();
        _threadSafeChartContext.SelectedDrawingIdContext.ChangedInMainThread -= RefreshParameters;
        base.Dispose();
    }
}
