/*
 * Binds a boolean option to a shared chart JSON context. The option resyncs whenever the context
 * raises OptionsUpdated. When the user changes it, it raises that event for every listener and
 * then saves the chart.
 */
using System;
using Core.Binding.Core;
using Mobile.AlgoModel.Chart;
using Mobile.Domain.Chart;
using Mobile.ViewModels.Commands;

namespace Mobile.ViewModels.Chart.Options
{
    public abstract class ChartJsonBooleanOptionViewModelBase : ChartBooleanOptionViewModelBase
    {
        protected readonly IChartJsonContext ChartJsonContext;

        protected ChartJsonBooleanOptionViewModelBase(IChartJsonContext chartJsonContext, IMobileRelayCommandFactory mobileRelayCommandFactory, Func<bool> getValue) : base(mobileRelayCommandFactory, getValue)
        {
            ChartJsonContext = chartJsonContext;
            // The subscription is made after the base constructor, so the initial value comes only
            // from the getter.
            ChartJsonContext.OptionsUpdated += OnOptionsUpdated;
        }
        
        protected override void Save()
        {
            // Raising before saving lets every option on the same context resync from the new
            // values.
            ChartJsonContext.RaiseOptionsUpdated();
            ChartJsonContext.SaveChart();
        }

        public override void Dispose()
        {
            base.Dispose();
            // Removing the handler stops the shared context from calling into a disposed option.
            ChartJsonContext.OptionsUpdated -= OnOptionsUpdated;
        }
    }
}
