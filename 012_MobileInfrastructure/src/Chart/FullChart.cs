/*
 * Immutable record pairing a chart's metadata with its raw JSON text.
 */
using Mobile.Domain.Chart;

namespace Mobile.Infrastructure.Chart;

public record FullChart(IChartMetadata Metadata, string Json) : IFullChart;
