/*
 * View model for one indicator's title row. It holds a short text made of the indicator's short
 * name and formatted parameters, plus one value view model per indicator line. The title is
 * rebuilt whenever the instance's parameter values update. The value list is built once in the
 * constructor and disposed together with this object.
 */
using System.Linq;
using Core.Tools.Extensions;
using Mobile.ViewModels.Chart.Context;
using Mobile.ViewModels.Chart.IndicatorList;
using Mobile.ViewModels.Chart.Panels.Indicators;

namespace Mobile.ViewModels.Chart.Panels.Title;

public class IndicatorTitleViewModel : Base.ViewModel, IIndicatorTitleViewModel
{
    private readonly IIndicatorValueUIThreadViewModelFactory _indicatorValueUIThreadViewModelFactory;
    private readonly IPanelContext _panelContext;
    private readonly IParametersFormatter _parametersFormatter;
    private readonly IUIThreadIndicatorInstance _uiThreadIndicatorInstance;
    private string? _title;

    public IndicatorTitleViewModel(
        IPanelContext panelContext, 
        IUIThreadIndicatorInstance uiThreadIndicatorInstance,
        IParametersFormatter parametersFormatter,
        IIndicatorValueUIThreadViewModelFactory indicatorValueUIThreadViewModelFactory)
    {
        _panelContext = panelContext;
        _uiThreadIndicatorInstance = uiThreadIndicatorInstance;
        _parametersFormatter = parametersFormatter;
        _indicatorValueUIThreadViewModelFactory = indicatorValueUIThreadViewModelFactory;
        // Values is fixed here, with one entry per line, in the order of the instance's Lines.
        Values = _uiThreadIndicatorInstance.Lines.Select(CreateValueViewModel).Cast<IPanelValueViewModel>().ToArray();
        ColorsViewModel = panelContext.ChartContext.ColorsViewModel;
        _uiThreadIndicatorInstance.ParameterValues.Updated += OnParameterValuesChanged;
        UpdateTitle();
    }

    public Colors.IChartColorsForUIThreadViewModel ColorsViewModel { get; }

    public string? Title
    {
        get => _title;
        private set
        {
            // Equal strings skip the notification, so a parameter update that yields the same text
            // raises nothing.
            if (_title == value)
            {
                return;
            }

            _title = value;
            RaisePropertyChanged();
        }
    }

    public IPanelValueViewModel[] Values { get; }

    private void OnParameterValuesChanged()
    {
        UpdateTitle();
    }

    private void UpdateTitle()
    {
        Title = CalculateShortTitle();
    }

    private string CalculateShortTitle()
    {
        var indicatorName = _uiThreadIndicatorInstance.Settings.Metadata.ShortName;
        var parameters = _parametersFormatter.FormatShort(_uiThreadIndicatorInstance.ParameterValues);
        
        return $"{indicatorName} {parameters}";
    }

    private IIndicatorValueUIThreadViewModel CreateValueViewModel(AlgoModel.UIThreadLine uiThreadLine)
    {
        // Single needs exactly one data series with the line's type and throws if there is none or
        // more than one.
        var dataSeries = 
            _uiThreadIndicatorInstance.DataSeries.Single(s => s.LineType == uiThreadLine.Type);
        
        return _indicatorValueUIThreadViewModelFactory.Create(uiThreadLine, dataSeries, _panelContext);
    }

    public override void Dispose()
    {
        // Detaches the parameter handler, then disposes only those entries in Values that are
        // disposable.
        _uiThreadIndicatorInstance.ParameterValues.Updated -= OnParameterValuesChanged;
        
        Values.DisposeAllDisposable();
        base.Dispose();
    }
}
