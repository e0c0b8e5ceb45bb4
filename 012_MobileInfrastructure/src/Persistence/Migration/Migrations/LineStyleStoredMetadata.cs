using Core.Tools.System;

namespace Mobile.Infrastructure.Persistence.Migration.Migrations;

/// <summary>
/// The default of one stored indicator line: its Type name, colour and plot type (the stored
/// number of the plot type, e.g. 0 for a line, 1 for a histogram).
/// </summary>
public class LineStyleStoredMetadata
{
    public LineStyleStoredMetadata(string name, Argb argb, int plotType)
    {
        Name = name;
        Argb = argb;
        PlotType = plotType;
    }

    public string Name { get; }

    public Argb Argb { get; }

    public int PlotType { get; }
}
