/*
 * Builds the cache folder for each symbol as root/broker/environment_priceStream/encodedSymbol.
 * When the trading account repository is ready, its account values are used. Each time the
 * repository becomes ready, they are copied into a persisted memento, which supplies them while
 * the repository is not ready. A missing broker or environment part falls back to a fixed folder
 * name. The root folder is resolved once, on the first path request, and Dispose detaches the
 * ready listener added in the constructor.
 */
using System;
using System.IO;
using Core.Container;
using Core.Tools.Extensions;
using Core.Tools.FileManagement;
using Core.Tools.Threading.Asserts;
using Mobile.Domain.Account;
using Mobile.Domain.Application.Ready;
using Mobile.Infrastructure.Server.Trendbars;

namespace Mobile.Infrastructure.Server.ChartSource.Cache;

[Export(typeof(IChartSourceFileCachePathProvider))]
public sealed class ChartSourceFileCachePathProvider : IChartSourceFileCachePathProvider, IIsReadyChangedListener, IDisposable
{
    //This should never happens but it is an error case so keep it this way
    private const string FallbackEnvironmentFolderName = "default";

    //This should never happens but it is an error case so keep it this way
    private const string FallbackBrokerName = "defaultBroker";

    private readonly ChartSourceFileCachePathProviderMemento _chartSourceFileCachePathProviderMemento;
    private readonly IFileService _fileService;
    private readonly Lazy<string> _rootFolderPathLazy;
    private readonly ITradingAccountInfoRepository _tradingAccountInfoRepository;
    private readonly ITrendBarsCachePathService _trendBarsCachePathService;

    public ChartSourceFileCachePathProvider(ChartSourceFileCachePathProviderMemento chartSourceFileCachePathProviderMemento, ITrendBarsCachePathService trendBarsCachePathService,
        ITradingAccountInfoRepository tradingAccountInfoRepository, IFileService fileService)
    {
        _trendBarsCachePathService = trendBarsCachePathService;
        _tradingAccountInfoRepository = tradingAccountInfoRepository;
        _fileService = fileService;

        _chartSourceFileCachePathProviderMemento = chartSourceFileCachePathProviderMemento;
        // The root path is resolved lazily on the first Value, which is also when the main-thread
        // assertion in GetRootFolderPath runs.
        _rootFolderPathLazy = new Lazy<string>(GetRootFolderPath);

        //If IsReady is false then nothing is changed
        TryUpdateMemento();

        _tradingAccountInfoRepository.IsReadyChangedEvent.AddListener(this, true);
    }

    public string GetSymbolFolderPath(string symbolName)
    {
        //This should not happen but just in case
        if (!_tradingAccountInfoRepository.IsReady)
        {
            // Uses memento values saved from an earlier ready state. If none were ever set, these
            // are null and the fallback folder names apply.
            return GetSymbolFolderPathInternal(_chartSourceFileCachePathProviderMemento.EnvironmentName,
                _chartSourceFileCachePathProviderMemento.PriceStreamId, symbolName, _chartSourceFileCachePathProviderMemento.BrokerName);
        }

        return GetSymbolFolderPathInternal(_tradingAccountInfoRepository.TradingAccountInfo.Type.ToLowercaseNotLocalizedString(),
            _tradingAccountInfoRepository.TradingAccountInfo.PriceStreamId,
            symbolName, _tradingAccountInfoRepository.TradingAccountInfo.BrokerName);
    }

    //Inherited function from IIsReadyChangedListener
    void IIsReadyChangedListener.OnIsReadyChanged(IReadyStatusProvider sender)
    {
        TryUpdateMemento();
    }

    private void TryUpdateMemento()
    {
        if (!_tradingAccountInfoRepository.IsReady)
        {
            return;
        }

        var tradingAccountInfo = _tradingAccountInfoRepository.TradingAccountInfo;

        // Uses the same environment string as the ready branch of GetSymbolFolderPath, so a path
        // built from the memento matches one built from live account info.
        _chartSourceFileCachePathProviderMemento.EnvironmentName = tradingAccountInfo.Type.ToLowercaseNotLocalizedString();
        _chartSourceFileCachePathProviderMemento.PriceStreamId = tradingAccountInfo.PriceStreamId;
        _chartSourceFileCachePathProviderMemento.GroupId = tradingAccountInfo.GroupId;
        _chartSourceFileCachePathProviderMemento.BrokerName = tradingAccountInfo.BrokerName;
    }

    private string GetRootFolderPath()
    {
        // Fails when called off the main thread; as the Lazy factory it runs only on the first
        // path request.
        ThreadAssert.IsMain();

        return _trendBarsCachePathService.GetOrCreateTrendBarCacheFolderPath();
    }

    private string GetSymbolFolderPathInternal(string environmentName, long? priceStreamId, string symbolName, string brokerName)
    {
        var environmentFolderName = GetEnvironmentFolderName(environmentName, priceStreamId);
        brokerName = brokerName.HasChars() ? brokerName : FallbackBrokerName;

        // Example: broker "B", environment "demo" and price stream 7 give root/B/demo_7/ followed
        // by the encoded symbol name.
        return Path.Combine(Path.Combine(_rootFolderPathLazy.Value, brokerName), environmentFolderName, _fileService.EncodeFileName(symbolName));
    }

    private static string GetEnvironmentFolderName(string environmentName, long? priceStreamId)
    {
        // An empty environment name or a null price stream id both map to "default", so a path can
        // still be built before any account info is known.
        if (!environmentName.HasChars() || priceStreamId is null)
        {
            return FallbackEnvironmentFolderName;
        }

        return environmentName + "_" + priceStreamId.Value;
    }


    public void Dispose()
    {
        _tradingAccountInfoRepository.IsReadyChangedEvent.RemoveListener(this);
    }
}
