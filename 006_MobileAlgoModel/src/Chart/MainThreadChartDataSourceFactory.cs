/*
 * Builds chart data sources that share the repository and the command factory injected here.
 * Create returns a full data source, using either a new data manager from the data manager factory
 * or one the caller supplies. CreateForSparkChart returns the spark chart variant with its own new
 * spark chart data manager. The constructor and both Create overloads assert that they run on the
 * main thread; CreateForSparkChart makes no such check.
 */
using Core.Container;
using Core.Tools.Threading;
using Asserts = Core.Tools.Threading.Asserts;
using Mobile.AlgoModel.DataManager;
using Mobile.Domain.Chart.ChartSource;

namespace Mobile.AlgoModel.Chart
{
    /// <summary>
    /// Registered with the container as the implementation of IMainThreadChartDataSourceFactory.
    /// </summary>
    [Export(ExportKind.Auto, typeof(IMainThreadChartDataSourceFactory))]
    public class MainThreadChartDataSourceFactory : IMainThreadChartDataSourceFactory
    {
        private readonly IChartSourceRepository _chartSourceRepository;
        private readonly IDataManagerChartSourceCommandFactory _dataManagerChartSourceCommandFactory;
        private readonly IMainThreadDataManagerFactory _mainThreadDataManagerFactory;

        public MainThreadChartDataSourceFactory(IMainThreadDataManagerFactory mainThreadDataManagerFactory,
            IChartSourceRepository chartSourceRepository, IDataManagerChartSourceCommandFactory dataManagerChartSourceCommandFactory)
        {
            Asserts.ThreadAssert.IsMain();

            _mainThreadDataManagerFactory = mainThreadDataManagerFactory;
            _chartSourceRepository = chartSourceRepository;
            _dataManagerChartSourceCommandFactory = dataManagerChartSourceCommandFactory;
        }

        public IMainThreadChartDataSource Create()
        {
            Asserts.ThreadAssert.IsMain();
            return new MainThreadChartDataSource(_mainThreadDataManagerFactory.Create(), _chartSourceRepository, _dataManagerChartSourceCommandFactory);
        }

        public IMainThreadChartDataSourceForSparkChart CreateForSparkChart()
        {
            return new MainThreadChartDataSourceForSparkChart(new MainThreadDataManagerForSparkChart(), _chartSourceRepository, _dataManagerChartSourceCommandFactory);
        }

        /// <summary>
        /// Lets the caller choose the data manager, for example one that another component already
        /// uses.
        /// </summary>
        public IMainThreadChartDataSource Create(IMainThreadDataManager dataManager)
        {
            Asserts.ThreadAssert.IsMain();
            return new MainThreadChartDataSource(dataManager, _chartSourceRepository, _dataManagerChartSourceCommandFactory);
        }
    }
}
