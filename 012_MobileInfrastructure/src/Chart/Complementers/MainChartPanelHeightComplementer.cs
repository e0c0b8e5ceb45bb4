/*
 * Resets the main chart panel's mobile size to 1 when it is the only panel, and leaves multi-panel
 * layouts unchanged.
 */
using System.Linq;
using Core.Container;
using Core.Tools.Application.Instrumentation.Log;
using Core.Tools.Extensions;
using Mobile.Domain.Chart.JsonObjects;

namespace Mobile.Infrastructure.Chart.Complementers;

[Export(typeof(IChartJsonComplementer))]
public class MainChartPanelHeightComplementer : IChartJsonComplementer
{
    private static readonly ILogger _logger = LoggerFactory.GetClassLogger(nameof(MainChartPanelHeightComplementer));
    public int Order => 2;

    public void Complement(ChartJson chartJson)
    {
        const int height = 1;
        _logger.Info("Start complement");
        if (chartJson.ChartPanels == null)
        {
            return;
        }

        // Single throws if there is no main panel or more than one, so exactly one panel must be
        // flagged as main by this point.
        var mainChartPanelJson = chartJson.ChartPanels.Single(x => x.IsMainChartPanel == true);
        // For example, a lone main panel of size 3 is set to 1, while a main panel sitting next to
        // any other panel keeps its size.
        if (chartJson.ChartPanels.Count == 1 && mainChartPanelJson.Mobile.NotNull().Size != height)
        {
            mainChartPanelJson.Mobile.NotNull().Size = height;
            _logger.Info("Apply complement");
        }

        _logger.Info("Finish complement");
    }
}
