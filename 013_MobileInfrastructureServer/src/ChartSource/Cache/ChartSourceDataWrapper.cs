/*
 * Pairs chart source data with the file path it belongs to.
 */
using Mobile.Domain.ChartSource;

namespace Mobile.Infrastructure.Server.ChartSource.Cache;

internal record ChartSourceDataWrapper(string FilePath, IChartSourceData Data);
