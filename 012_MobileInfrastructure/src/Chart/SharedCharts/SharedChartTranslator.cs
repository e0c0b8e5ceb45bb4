/*
 * Builds a domain shared chart from a protobuf shared-chart entry, keeping only its Uuid and the
 * Title inside its SharedData.
 */
using Core.Container;
using Mobile.Domain.Chart.SharedCharts;

namespace Mobile.Infrastructure.Chart.SharedCharts
{
    [Export(typeof(ISharedChartTranslator))]
    public class SharedChartTranslator : ISharedChartTranslator
    {
        public ISharedChart Translate(Core.Protobuf.DataStore.ProtoUPSv1SharedChartInfo protoSharedChart)
        {
            return new Domain.Chart.SharedCharts.SharedChart(protoSharedChart.Uuid, protoSharedChart.SharedData.Title);
        }
    }
}
