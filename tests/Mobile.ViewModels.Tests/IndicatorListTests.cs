using System.Reflection;
using Mobile.AlgoModel.Indicators.Settings;
using Mobile.AlgoModel.Metadata;
using Mobile.Domain.Localization;
using Mobile.ViewModels.Chart.IndicatorList;
using Mobile.ViewModels.Chart.Settings.Parameters;
using Mobile.ViewModels.Commands;
using Mobile.ViewModels.Services.Progress;
using Mobile.ViewModels.Validation;

namespace Mobile.ViewModels.Tests;

/// <summary>
/// The chart's indicator list: an indicator's period row writes a value within its bounds to the chart's indicator
/// and keeps one below the minimum back with the validation message; its remove button removes the indicator.
/// </summary>
public class IndicatorListTests
{
    [Fact]
    public void A_period_row_writes_valid_values_to_the_chart_and_the_remove_button_removes_the_indicator()
    {
        var metadata = new IndicatorMetadata
        {
            Name = "Simple Moving Average", ShortName = "SMA",
            Parameters = [new ParameterMetadata { FriendlyName = "Periods", JsonPropertyName = "periods", DefaultValue = 14, MinValue = 1, Step = 1, ValueType = typeof(int) }]
        };
        var settings = Stub.Of<IMainThreadIndicatorSettings>(("Metadata", metadata), ("InstanceId", "sma"),
            ("ParameterValues", new Dictionary<string, object> { ["periods"] = 14 }));
        var service = Recorder.Of<IMainThreadIndicatorService>(out var calls);
        using var item = new IndicatorItemViewModel(settings, service, new MobileRelayCommandFactory(new Lazy<IFullScreenProgressService>(() => null)),
            new ValidationAdapterFactory(Stub.Of<ICurrentCultureService>()));

        Assert.Equal("SMA", item.Name);
        Assert.Equal("14", item.Parameters);
        var periods = Assert.IsType<NumberParameterViewModel<int>>(Assert.Single(item.Items));

        periods.Value = 20;
        periods.Value = 0;
        item.RemoveCommand.Execute();

        Assert.True(periods.HasErrors);
        Assert.Equal(["UpdateParameterValue sma periods 20", "RemoveIndicator sma"], calls);
    }

    /// <summary>
    /// Records each call of an interface as "Method arguments".
    /// </summary>
    public class Recorder : DispatchProxy
    {
        private List<string> _calls;

        public static T Of<T>(out List<string> calls) where T : class
        {
            var recorder = Create<T, Recorder>();
            ((Recorder)(object)recorder)._calls = calls = [];
            return recorder;
        }

        protected override object Invoke(MethodInfo targetMethod, object[] args)
        {
            _calls.Add(string.Join(" ", [targetMethod.Name, .. args.Select(a => a?.ToString())]));
            return targetMethod.ReturnType.IsValueType && targetMethod.ReturnType != typeof(void) ? Activator.CreateInstance(targetMethod.ReturnType) : null;
        }
    }
}
