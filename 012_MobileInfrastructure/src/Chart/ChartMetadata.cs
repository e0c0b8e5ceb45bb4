using Mobile.Domain.Chart;

namespace Mobile.Infrastructure.Chart;

/// <summary>
/// A chart's identity and summary: its id, workspace and revision, and the symbol and period it shows.
/// </summary>
public record ChartMetadata(string Uuid, string Workspace, long Revision, string SymbolName, string Period) : IChartMetadata;
