/*
 * Identifies a saved chart: uuid, workspace, revision, symbol and period.
 */
namespace Mobile.Domain.Chart;

public interface IChartMetadata
{
    string Uuid { get; }

    string Workspace { get; }

    long Revision { get; }

    string SymbolName { get; }

    string Period { get; }
}
