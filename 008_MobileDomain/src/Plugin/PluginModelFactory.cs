/*
 * Builds a fixed set of eight sample plugins with hard-coded metadata and hands them out one at a
 * time in a repeating cycle. Each sample gets its saved state from the persistence service by
 * plugin ID, so the service must be ready before the samples are built. The samples are created
 * once in the constructor and stored, and GetNextDummyPlugin walks through that stored array with
 * a cursor that wraps around. The two private helpers give each sample the same three placements
 * and vary only the URL and the screen fractions.
 */
using System;
using Core.Container;
using Core.Tools.Extensions;

namespace Mobile.Domain.Plugin;

[Export(InstanceKind.Singleton, typeof(IPluginModelFactory))]
public sealed class PluginModelFactory : IPluginModelFactory
{
    /// <summary>
    /// These are the placement URLs for the samples: the SDK one is used only by the first plugin
    /// and the other one by all the rest.
    /// </summary>
    private const string DemoPluginSdkUrl = "https://sdk.demo.example/";
    private const string DemoPluginFancyUrl = "https://fancy-plugin.example/";

    /// <summary>
    /// Built once in the constructor. Its order is the order in which GetNextDummyPlugin returns
    /// the samples.
    /// </summary>
    private readonly IPluginInfo[] _dummyPluginModels;
    private readonly IPluginsPersistenceService _pluginsPersistenceService;

    /// <summary>
    /// Index of the next sample to return, kept in the range 0 to Length - 1.
    /// </summary>
    private int _nextDummyIndex;

    public PluginModelFactory(IPluginsPersistenceService pluginsPersistenceService)
    {
        // Must be assigned before Create runs, because Create calls GetMemento on this service for
        // every sample.
        _pluginsPersistenceService = pluginsPersistenceService;
        _dummyPluginModels = Create();
    }

    /// <summary>
    /// Each call builds new PluginInfo objects and fetches their mementos again, so a later call
    /// does not return the instances stored in _dummyPluginModels. The ID passed to each
    /// constructor and the ID passed to GetMemento must match so each sample loads its own saved
    /// state.
    /// </summary>
    public IPluginInfo[] Create()
    {
        var plugin1 = new PluginInfo(
            1100,
            "Test 100",
            "http://example.com/icon.png",
            "Test 100 description",
            "Test Author",
            12345,
            string.Empty,
            _pluginsPersistenceService.GetMemento(1100));

        // This is the only sample with the SDK URL. Its bottom sheets take the full screen (1.0)
        // and its embedded block takes half (0.5).
        plugin1.UpdateMetaData(GetSdkPluginMetaData(desiredHeight: 1.0f, desiredEmbeddedHeight: 0.5f));

        var plugin2 = new PluginInfo(
            1080,
            "Test 80",
            "http://example.com/icon.png",
            "Test 80 description",
            "Test Author",
            12345,
            string.Empty,
            _pluginsPersistenceService.GetMemento(1080)
        );

        // From here on each sample uses the other URL, and the bottom sheet heights step down from
        // 0.8 to 0.2.
        plugin2.UpdateMetaData(GetFancyPluginMetaData(desiredHeight: 0.8f, desiredEmbeddedHeight: 0.5f));

        var plugin3 = new PluginInfo(
            1060,
            "Test 60",
            "http://example.com/icon.png",
            "Test 60 description",
            "Test Author",
            12345,
            string.Empty,
            _pluginsPersistenceService.GetMemento(1060)
        );

        plugin3.UpdateMetaData(GetFancyPluginMetaData(desiredHeight: 0.6f, desiredEmbeddedHeight: 0.35f));

        var plugin4 = new PluginInfo(
            1050,
            "Test 50",
            "http://example.com/icon.png",
            "Test 50 description",
            "Test Author",
            12345,
            string.Empty,
            _pluginsPersistenceService.GetMemento(1050)
        );

        plugin4.UpdateMetaData(GetFancyPluginMetaData(desiredHeight: 0.5f, desiredEmbeddedHeight: 0.35f));

        var plugin5 = new PluginInfo(
            1040,
            "Test 40",
            "http://example.com/icon.png",
            "Test 40 description",
            "Test Author",
            12345,
            string.Empty,
            _pluginsPersistenceService.GetMemento(1040)
        );

        plugin5.UpdateMetaData(GetFancyPluginMetaData(desiredHeight: 0.4f, desiredEmbeddedHeight: 0.2f));
        
        var plugin6 = new PluginInfo(
            1020,
            "Test 20",
            "http://example.com/icon.png",
            "Test 20 description",
            "Test Author",
            12345,
            string.Empty,
            _pluginsPersistenceService.GetMemento(1020)
        );

        plugin6.UpdateMetaData(GetFancyPluginMetaData(desiredHeight: 0.2f, desiredEmbeddedHeight: 0.2f));
        
        // Uses the same sizes as sample 1020 but has its own ID, so it loads a separate memento.
        var plugin7 = new PluginInfo(
            1021,
            "Test 20 v2",
            "http://example.com/icon.png",
            "Test 20 v2 description",
            "Test Author",
            12345,
            string.Empty,
            _pluginsPersistenceService.GetMemento(1021)
        );

        plugin7.UpdateMetaData(GetFancyPluginMetaData(desiredHeight: 0.2f, desiredEmbeddedHeight: 0.2f));
        
        // Uses the same sizes as sample 1040 but has its own ID.
        var plugin8 = new PluginInfo(
            1041,
            "Test 40 v2",
            "http://example.com/icon.png",
            "Test 40 v2 description",
            "Test Author",
            12345,
            string.Empty,
            _pluginsPersistenceService.GetMemento(1041)
        );

        plugin8.UpdateMetaData(GetFancyPluginMetaData(desiredHeight: 0.4f, desiredEmbeddedHeight: 0.2f));

        // The order listed here is the rotation order, starting with 1100.
        return new IPluginInfo[]
        {
            plugin1,
            plugin2,
            plugin3,
            plugin4,
            plugin5,
            plugin6,
            plugin7,
            plugin8,
        };
    }

    /// <summary>
    /// With eight samples, successive calls return 1100, 1080, 1060 and so on up to 1041, and the
    /// ninth call returns 1100 again.
    /// </summary>
    public IPluginInfo GetNextDummyPlugin()
    {
        // An empty array would make the index below invalid, so this throws instead.
        if (_dummyPluginModels.IsEmpty())
        {
            throw new InvalidOperationException("No dummy plugin buttons available");
        }

        var pluginModel = _dummyPluginModels[_nextDummyIndex];
        // The cursor moves on after the read and wraps to 0 once it reaches Length, so the next
        // call starts the cycle again.
        ++_nextDummyIndex;
        if (_nextDummyIndex >= _dummyPluginModels.Length)
        {
            _nextDummyIndex = 0;
        }

        return pluginModel;
    }

    /// <summary>
    /// Returns three placements in a fixed order. Both bottom sheets share desiredHeight and the
    /// embedded block uses desiredEmbeddedHeight, given as screen fractions such as 0.35, the same
    /// scale the parser produces.
    /// </summary>
    private static PluginMetaDataInfo GetFancyPluginMetaData(float desiredHeight, float desiredEmbeddedHeight)
    {
        return new PluginMetaDataInfo(
            isDraft: false,
            isPayable: false,
            isBrokerLimited: false,
            brokersWhiteList: Array.Empty<string>(),
            placements: new[]
            {
                new PluginPlacementInfo(PluginPlacement.TradeAppBottomSheet, DemoPluginFancyUrl, desiredHeight),
                new PluginPlacementInfo(PluginPlacement.SymbolOverviewEmbedded, DemoPluginFancyUrl, desiredEmbeddedHeight),
                new PluginPlacementInfo(PluginPlacement.SymbolOverviewBottomSheet, DemoPluginFancyUrl, desiredHeight),
            });
    }

    /// <summary>
    /// Has the same shape as GetFancyPluginMetaData and differs only in using the SDK URL.
    /// </summary>
    private static PluginMetaDataInfo GetSdkPluginMetaData(float desiredHeight, float desiredEmbeddedHeight)
    {
        return new PluginMetaDataInfo(
            isDraft: false,
            isPayable: false,
            isBrokerLimited: false,
            brokersWhiteList: Array.Empty<string>(),
            placements: new[]
            {
                new PluginPlacementInfo(PluginPlacement.TradeAppBottomSheet, DemoPluginSdkUrl, desiredHeight),
                new PluginPlacementInfo(PluginPlacement.SymbolOverviewEmbedded, DemoPluginSdkUrl, desiredEmbeddedHeight),
                new PluginPlacementInfo(PluginPlacement.SymbolOverviewBottomSheet, DemoPluginSdkUrl, desiredHeight),
            });
    }
}
