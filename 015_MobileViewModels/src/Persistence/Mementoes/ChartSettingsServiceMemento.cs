/*
 * Chart settings snapshot whose defaults are a visible watermark, MagnetType's default value, an
 * empty LocalCharts dictionary and an empty workspace name.
 */
using System.Collections.Generic;
using Mobile.Domain.Chart;
using Mobile.Domain.Drawings.Magnet;

namespace Mobile.ViewModels.Persistence.Mementoes;

public class ChartSettingsServiceMemento
{
    public ChartOption Options { get; set; } = ChartOption.WatermarkVisible;

    public MagnetType MagnetType { get; set; }

    public Dictionary<string, long> LocalCharts { get; set; } = new();

    public string LastUsedWorkspace { get; set; } = string.Empty;

}
