/*
 * Builds an indicator row from settings described by hand and an indicator service that records
 * its calls. It then checks the row's name and parameter text and changes its one parameter.
 * Recorder is a DispatchProxy that writes each call as the method name followed by its arguments,
 * so the expected call can be compared as one string.
 */
using System.Reflection;
using Mobile.AlgoModel.Indicators.Settings;
using Mobile.AlgoModel.Metadata;
using Core.Tools;
using Core.Tools.Threading;
using Core.Tools.Threading.Dispatcher;
using Mobile.Domain.Application.Events;
using Mobile.Domain.Localization;
using Mobile.ViewModels.Chart.IndicatorList;
using Mobile.ViewModels.Chart.Settings.Parameters;
using Mobile.ViewModels.Commands;
using Mobile.ViewModels.Services.Progress;
using Mobile.ViewModels.Validation;

namespace Mobile.ViewModels.Tests;

/// <summary>
/// The chart's indicator list: an indicator shows its short name and parameter values; its period row, bounded by the
/// parameter's minimum, writes a new value to the chart's indicator.
/// </summary>
public class IndicatorListTests
{
    [Fact]
    public void A_period_row_writes_its_value_to_the_charts_indicator()
    {
        InfrastructureServices.MainThreadDispatcher ??= Stub.Of<IMainThreadDispatcher>();
        // One int parameter, periods, with default 14, minimum 1 and step 1; it becomes the row's
        // single NumberParameterViewModel<int>.
        var metadata = new IndicatorMetadata
        {
            Name = "Simple Moving Average", ShortName = "SMA",
            Parameters = [new ParameterMetadata { FriendlyName = "Periods", JsonPropertyName = "periods", DefaultValue = 14, MinValue = 1, Step = 1, ValueType = typeof(int) }]
        };
        var settings = Stub.Of<IMainThreadIndicatorSettings>(("Metadata", metadata), ("InstanceId", "sma"),
            ("ParameterValues", new Dictionary<string, object> { ["periods"] = 14 }));
        var service = Recorder.Of<IMainThreadIndicatorService>(out var calls);
        var item = new IndicatorItemViewModel(settings, service, new MobileRelayCommandFactory(new Lazy<IFullScreenProgressService>(() => null)),
            new ValidationAdapterFactory(Stub.Of<ICurrentCultureService>(("CurrentCultureChangedEvent", new Event<ICurrentCultureChangedListener>(ThreadKind.Nontrivial)))));

        Assert.Equal("SMA", item.Name);
        Assert.Equal("14", item.Parameters);
        var periods = Assert.IsType<NumberParameterViewModel<int>>(Assert.Single(item.Items));

        periods.Value = 20;

        Assert.Equal(1, periods.MinValue);
        // The single call carries the instance id, the parameter's JSON name and the new value.
        Assert.Equal(["UpdateParameterValue sma periods 20"], calls);
    }

    /// <summary>
    /// Records each call of an interface as "Method arguments".
    /// </summary>
    public class Recorder : DispatchProxy
    {
        /// <summary>
        /// Set by Of after the proxy is made, because DispatchProxy.Create builds the object itself
        /// and passes nothing in.
        /// </summary>
        private List<string> _calls;

        public static T Of<T>(out List<string> calls) where T : class
        {
            var recorder = Create<T, Recorder>();
            ((Recorder)(object)recorder)._calls = calls = [];
            return recorder;
        }

        protected override object Invoke(MethodInfo targetMethod, object[] args)
        {
            // A null argument joins as an empty string.
            _calls.Add(string.Join(" ", [targetMethod.Name, .. args.Select(a => a?.ToString())]));
            // Value-type results get their default, such as false or 0, because null cannot stand
            // for them. Void and reference results get null.
            return targetMethod.ReturnType.IsValueType && targetMethod.ReturnType != typeof(void) ? Activator.CreateInstance(targetMethod.ReturnType) : null;
        }
    }
}
