using Mobile.AlgoModel.Indicators.Parameters;

namespace Mobile.ViewModels.Chart.IndicatorList;

public interface IParametersFormatter
{
    /// <summary>
    /// The parameter values in a short form for titles, e.g. "(14, Close)"; empty when the
    /// indicator has no parameters.
    /// </summary>
    string FormatShort(IUIThreadReadOnlyParameterValues parameterValues);
}
