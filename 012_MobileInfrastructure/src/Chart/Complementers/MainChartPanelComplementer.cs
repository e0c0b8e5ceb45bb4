/*
 * Ensures a chart has a main panel. A null panel list is replaced by an empty one, and if no panel
 * is flagged as main, a new main panel with a fresh GUID, order 1 and mobile size 1 is appended.
 */
using System.Collections.Generic;
using Core.Container;
using Core.Tools.Guid;
using Mobile.Domain.Chart.JsonObjects;

namespace Mobile.Infrastructure.Chart.Complementers;

[Export(typeof(IChartJsonComplementer))]
public class MainChartPanelComplementer : IChartJsonComplementer
{
    private readonly IGuidService _guidService;

    public MainChartPanelComplementer(IGuidService guidService)
    {
        _guidService = guidService;
    }

    public int Order => 1;

    public void Complement(ChartJson chartJson)
    {
        const int height = 1;
        chartJson.ChartPanels ??= new List<ChartPanelJson>();
        foreach (var chartPanelJson in chartJson.ChartPanels)
        {
            // IsMainChartPanel is nullable; only an explicit true counts, so panels marked null or
            // false do not stop a new main panel from being added.
            if (chartPanelJson.IsMainChartPanel == true)
            {
                return;
            }
        }

        chartJson.ChartPanels.Add(new ChartPanelJson
        {
            PanelId = _guidService.CreateNewGuidString(),
            Order = 1,
            IsMainChartPanel = true,
            Mobile = new ChartPanelMobileJson
            {
                Size = height,
            }
        });
    }
}
