/*
 * Declares mapping of a ProtoUPSv1SharedChartInfo message into the domain ISharedChart.
 */
using Mobile.Domain.Chart.SharedCharts;
using Core.Protobuf.DataStore;

namespace Mobile.Infrastructure.Chart.SharedCharts
{
    public interface ISharedChartTranslator
    {
        ISharedChart Translate(ProtoUPSv1SharedChartInfo protoSharedChart);
    }
}
