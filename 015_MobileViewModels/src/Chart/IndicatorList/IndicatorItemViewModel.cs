/*
 * Shows one chart indicator as an expandable row and writes each parameter edit back through the
 * indicator service, addressed by the indicator's instance id. Name and the Parameters text read
 * the indicator's settings on every access. The editor rows are made from the metadata only when
 * Items is first read. ParameterValuesUpdated refreshes the Parameters text alone, and Dispose
 * unhooks that event and disposes whatever rows were made.
 */
using System.Globalization;
using Core.Binding.Core;
using Mobile.AlgoModel.Indicators.Settings;
using Mobile.AlgoModel.Metadata;
using Mobile.Indicators.Internals;
using Mobile.ViewModels.Base;
using Mobile.ViewModels.Chart.IndicatorList.Parameters;
using Mobile.ViewModels.Chart.Settings.Parameters;
using Mobile.ViewModels.Commands;
using Mobile.ViewModels.Settings;
using Mobile.ViewModels.Validation;

namespace Mobile.ViewModels.Chart.IndicatorList;

/// <summary>
/// An indicator of the chart in the indicator list: its short name and parameter values; expanded, a row per
/// parameter (whole and decimal numbers within the parameter's bounds, moving average types), each change written to
/// the chart's indicator at once. The rows are made when first shown and disposed with this one.
/// </summary>
public sealed class IndicatorItemViewModel : ExpandableViewModelBase<object>, IIndicatorItemViewModel
{
    private readonly IMainThreadIndicatorSettings _settings;
    private readonly IMainThreadIndicatorService _indicatorService;
    private readonly IValidationAdapterFactory _validationAdapterFactory;
    /// <summary>
    /// Null until Items is first read; Dispose then disposes only the rows that were actually made.
    /// </summary>
    private List<object> _items;

    public IndicatorItemViewModel(IMainThreadIndicatorSettings settings, IMainThreadIndicatorService indicatorService,
        IMobileRelayCommandFactory mobileRelayCommandFactory, IValidationAdapterFactory validationAdapterFactory)
        : base(mobileRelayCommandFactory)
    {
        _settings = settings;
        _indicatorService = indicatorService;
        _validationAdapterFactory = validationAdapterFactory;
        // Removal goes through the service by instance id; this row does not change its own state.
        RemoveCommand = mobileRelayCommandFactory.Create(() => _indicatorService.RemoveIndicator(_settings.InstanceId));
        _settings.ParameterValuesUpdated += OnParameterValuesUpdated;
    }

    public string InstanceId => _settings.InstanceId;

    /// <summary>
    /// Falls back to the full name when the metadata has no short name.
    /// </summary>
    public string Name => _settings.Metadata.ShortName ?? _settings.Metadata.Name;

    /// <summary>
    /// Follows the order of the metadata's parameters and uses the stored value for a parameter's
    /// JSON name, or its default when none is stored; values are written in the invariant culture,
    /// so 14 and 2.5 give "14, 2.5".
    /// </summary>
    public string Parameters => string.Join(", ", _settings.Metadata.Parameters
        .Select(p => _settings.ParameterValues.TryGetValue(p.JsonPropertyName, out var value) ? value : p.DefaultValue)
        .Select(v => Convert.ToString(v, CultureInfo.InvariantCulture)));

    public IMobileCommand RemoveCommand { get; }

    /// <summary>
    /// Built once and cached; parameters of types without an editor give null and are left out, and
    /// later value changes do not rebuild these rows.
    /// </summary>
    public override IEnumerable<object> Items => _items ??= _settings.Metadata.Parameters.Select(CreateParameter).Where(p => p != null).ToList();

    private object CreateParameter(ParameterMetadata parameter)
    {
        var value = _settings.ParameterValues.TryGetValue(parameter.JsonPropertyName, out var current) ? current : parameter.DefaultValue;
        var name = parameter.FriendlyName ?? parameter.PropertyName;
        // Every editor writes through the service, by instance id and JSON property name, rather
        // than into the settings object directly.
        void Update(object newValue) => _indicatorService.UpdateParameterValue(_settings.InstanceId, parameter.JsonPropertyName, newValue);

        if (parameter.ValueType == typeof(int))
        {
            // The step is at least 1: a Step of 0.5 truncates to 0 and Math.Max makes it 1. A
            // missing bound becomes the int limit on that side.
            return new NumberParameterViewModel<int>(new IntegerParameterViewModelValidator(), _validationAdapterFactory, Convert.ToInt32(value), name,
                v => Update(v), Math.Max(1, (int)parameter.Step), Convert.ToInt32(parameter.MinValue ?? int.MinValue),
                Convert.ToInt32(parameter.MaxValue ?? int.MaxValue));
        }

        if (parameter.ValueType == typeof(double))
        {
            // The step is passed on as it stands, and a missing bound becomes the double limit on
            // that side.
            return new NumberParameterViewModel<double>(new DoubleParameterViewModelValidator(), _validationAdapterFactory, Convert.ToDouble(value),
                name, v => Update(v), parameter.Step, Convert.ToDouble(parameter.MinValue ?? double.MinValue),
                Convert.ToDouble(parameter.MaxValue ?? double.MaxValue));
        }

        if (parameter.ValueType == typeof(MovingAverageType))
        {
            // The stored value may already be the enum; otherwise its text is parsed as a member
            // name, and text that names no member makes Enum.Parse throw.
            return new MovingAverageParameterViewModel(value is MovingAverageType type ? type : Enum.Parse<MovingAverageType>(value.ToString()!), name,
                v => Update(v));
        }

        // Any other value type has no editor row.
        return null;
    }

    /// <summary>
    /// Only the summary text is refreshed; editor rows already made keep the values they were
    /// given.
    /// </summary>
    private void OnParameterValuesUpdated() => RaisePropertyChanged(nameof(Parameters));

    public override void Dispose()
    {
        _settings.ParameterValuesUpdated -= OnParameterValuesUpdated;
        RemoveCommand.Dispose();
        foreach (var item in _items?.OfType<IDisposable>() ?? [])
        {
            item.Dispose();
        }

        base.Dispose();
    }
}
