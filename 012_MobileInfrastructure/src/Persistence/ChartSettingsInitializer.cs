/*
 * Supplies the default chart settings. It sets memento defaults, builds default general-settings
 * and chart-options JSON objects, and fills any null section of a ChartJson.
 * InitializeMissingJsonSections calls the two factory methods only for sections that are missing,
 * so data already present is kept. Chart options take their defaults from the GUI settings
 * section, and that section is read only after it reports ready.
 */
using Core.Container;
using Core.GuiSettings.Model.ChartSettings;
using Mobile.Domain.Application.Configuration;
using Mobile.Domain.Chart.JsonObjects;
using Mobile.Domain.Chart;
using Mobile.Domain.Drawings.Magnet;
using Mobile.Domain.Extensions;
using Mobile.Domain.GuiSettings;
using Mobile.ViewModels.Persistence.Mementoes;
using System.Collections.Generic;
using System.Threading.Tasks;
using Core.Tools.Cancellation;

namespace Mobile.Infrastructure.Persistence;

[Export(typeof(IChartSettingsInitializer))]
public class ChartSettingsInitializer : IChartSettingsInitializer
{
    private readonly IBuildConfiguration _buildConfiguration;
    private readonly IGuiSettings<ChartsSettingsSection> _chartGuiSettings;

    public ChartSettingsInitializer(
        IBuildConfiguration buildConfiguration,
        IGuiSettings<ChartsSettingsSection> chartGuiSettings)
    {
        _buildConfiguration = buildConfiguration;
        _chartGuiSettings = chartGuiSettings;
    }

    public void InitializeMemento(ChartSettingsServiceMemento chartSettingsServiceMemento)
    {
        // Options is assigned, not combined, so any flags already on the memento are replaced by
        // ShowAlgolab alone.
        chartSettingsServiceMemento.Options = ChartOption.ShowAlgolab;
        chartSettingsServiceMemento.MagnetType = MagnetType.Weak;
    }

    public GeneralSettingsJson CreateAndInitGeneralSettingsJson()
    {
        return new GeneralSettingsJson
        {
            Active = true,
            ChartType = _buildConfiguration.IsAreaChartSelectedByDefault ? "AreaChart" : "CandleStick",
            SymbolName = string.Empty,
            Period = "H1"
        };
    }

    public async Task<ChartOptionsJson> CreateAndInitChartOptionsJson(IPublicCancellationToken publicCancellationToken)
    {
        // Section is read only after ReadyAsync completes for the given cancellation token.
        await _chartGuiSettings.ReadyAsync(publicCancellationToken);
        var defaultChartSettings = _chartGuiSettings.Section.DefaultChartSettings;

        // When DefaultChartSettings is null, every flag that would be read from it falls back to
        // true. Volume is always off, and alerts, targets and indicator titles are always on,
        // whatever the settings say.
        return new ChartOptionsJson
        {
            ShowAsk = defaultChartSettings?.ShowAskPriceLine ?? true,
            ShowBid = defaultChartSettings?.ShowBidPriceLine ?? true,
            ShowOrders = defaultChartSettings?.ShowOrders ?? true,
            ShowPositions = defaultChartSettings?.ShowPositions ?? true,
            ShowVolume = false,
            ShowPeriodSeparators = defaultChartSettings?.ShowPeriodSeparators ?? true,
            ShowGrid = defaultChartSettings?.ShowGrid ?? true,
            ShowPriceAlerts = true,
            ShowTargets = true,
            ShowIndicatorTitles = true
        };
    }

    public async Task InitializeMissingJsonSections(ChartJson chartJson, IPublicCancellationToken publicCancellationToken)
    {
        int chartPanelSize = 1;

        chartJson.GeneralSettings ??= CreateAndInitGeneralSettingsJson();
        // Because ??= short-circuits, the GUI-settings wait inside CreateAndInitChartOptionsJson
        // happens only when ChartOptions is null.
        chartJson.ChartOptions ??= await CreateAndInitChartOptionsJson(publicCancellationToken);
        chartJson.Indicators ??= new List<IndicatorJson>();
        chartJson.ChartPanels ??= new List<ChartPanelJson>
        {
            new()
            {
                // A new GUID is generated on each call, so every chart that needs a default panel
                // gets its own panel id.
                PanelId = System.Guid.NewGuid().ToString(),
                Order = 1,
                IsMainChartPanel = true,
                Mobile = new ChartPanelMobileJson
                {
                    Size = chartPanelSize
                }
            }
        };
        chartJson.Drawings ??= new List<DrawingBaseJson>();
    }
}
