/*
 * Declares an indexed data series that can be cleared, cloned, sliced with GetRange, merged with
 * another series at either end, and searched by open time.
 */
using Mobile.Domain.TrendBars;

namespace Mobile.Domain.ChartSource;

public interface IChartSourceData
{
	int Count { get; }

	void Clear();

	int AddRange(IChartSourceData anotherData);
	int InsertRange(IChartSourceData anotherData);

	IChartSourceData Clone();

	IChartSourceData GetRange(int index, int count);

	DateTimeKey GetOpenTimeByIndex(int index);
	int GetIndexByOpenTime(in DateTimeKey openTime, bool estimate);

	string GetLastDataForLog();
}
