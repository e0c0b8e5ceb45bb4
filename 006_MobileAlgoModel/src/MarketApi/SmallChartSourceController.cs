/*
 * Connects the message exchanger to the chart sources. It subscribes to reload, history and live
 * data messages, gets or creates the matching source in storage, and passes the data on.
 * LoadHistory registers a one-shot callback keyed by symbol and frame, sends a load request, and
 * returns the count that the callback captured. Initialize must run before data arrives; until
 * then GetByDataMessage returns null and every message is ignored. Dispose removes the three
 * subscriptions.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Core.Tools.Application.Instrumentation.Log;
using Mobile.AlgoModel.Dispatchers;
using Mobile.AlgoModel.Messages.MarketApi;
using Mobile.Domain.ChartFrames;

namespace Mobile.AlgoModel.MarketApi;

/// <summary>
/// A pending one-shot callback. A history or reload message matches it when the symbol is equal
/// ignoring case and the frame period is equal.
/// </summary>
internal class SmallChartSourceCallbackWrapper
{
    public SmallChartSourceCallbackWrapper(string symbolName, ChartFramePeriod framePeriod, Action<ISmallChartSource, int> callback)
    {
        SymbolName = symbolName;
        FramePeriod = framePeriod;
        Callback = callback;
    }

    public string SymbolName { get; }

    public ChartFramePeriod FramePeriod { get; }

    public Action<ISmallChartSource, int> Callback { get; }
}

public class SmallChartSourceController : ISmallChartSourceController, IDisposable
{
    private static readonly ILogger _logger = LoggerFactory.GetClassLogger("SmallChartSourceController");

    private readonly List<SmallChartSourceCallbackWrapper> _callbacks;
    private readonly IMessageExchanger _messageExchanger;
    private ISmallChartSourceStorage? _storage;

    public SmallChartSourceController(IMessageExchanger messageExchanger)
    {
        _messageExchanger = messageExchanger;
        _callbacks = new();

        _messageExchanger.Subscribe<ReloadedChartSourceDataMessage>(OnReloadedData);
        _messageExchanger.Subscribe<LoadedHistoryChartSourceDataMessage>(OnLoadedHistoryData);
        _messageExchanger.Subscribe<UpdatedLiveChartSourceDataMessage>(OnUpdatedLiveData);
    }

    public void Initialize(ISmallChartSourceStorage smallChartSourceStorage)
    {
        _storage = smallChartSourceStorage;
    }

    public int LoadHistory(string symbolName, ChartFramePeriod timeFrame)
    {
        // The result stays 0 unless a matching history or reload message runs the callback before
        // SendMessageWithResponse returns.
        var loadedCount = 0;
        _callbacks.Add(new (symbolName, timeFrame,
            (_, count) =>
            {
                loadedCount = count;
            }));

        // The response filter accepts only messages that contain history for the same symbol,
        // compared ignoring case, and the same frame.
        _messageExchanger.SendMessageWithResponse<LoadChartSourceHistoryMessage, ChartSourceDataMessage>(
            new () { SymbolName = symbolName, FramePeriod = timeFrame },
            message => message.ContainsHistory && message.SymbolName.Equals(symbolName, StringComparison.OrdinalIgnoreCase) && message.FramePeriod.Equals(timeFrame));

        return loadedCount;
    }

    private void OnUpdatedLiveData(UpdatedLiveChartSourceDataMessage message)
    {
        var internalData = GetByDataMessage(message);
        // Live updates never run pending callbacks, so they cannot complete a LoadHistory call.
        internalData?.HandleLiveUpdate(message.Data);
    }

    private void OnLoadedHistoryData(LoadedHistoryChartSourceDataMessage message)
    {
        var internalData = GetByDataMessage(message);
        if (internalData == null)
        {
            return;
        }

        // The count is read before the data is handed over, and a null payload counts as 0.
        var count = message.Data?.Count ?? 0;
        internalData.HandleHistoryLoad(message.Data);
        InvokeCallbacks(message, internalData, count);
    }

    private void OnReloadedData(ReloadedChartSourceDataMessage message)
    {
        var internalData = GetByDataMessage(message);
        if (internalData == null)
        {
            return;
        }

        var count = message.Data?.Count ?? 0;
        internalData.HandleReload(message.Data);
        InvokeCallbacks(message, internalData, count);
    }

    private void InvokeCallbacks(ChartSourceDataMessage message, ISmallChartSource smallChartSource, int loadedCount)
    {
        // ToArray takes a snapshot of the matches, because the loop below removes items from
        // _callbacks, and changing the list while a lazy Where enumerates it would throw.
        var callbacks = _callbacks.Where(c =>
            {
                try
                {
                    return c.SymbolName.Equals(message.SymbolName, StringComparison.OrdinalIgnoreCase)
                           && c.FramePeriod.Equals(message.FramePeriod);
                }
                catch (NullReferenceException)
                {
                    // Records which values were null, then rethrows the original exception.
                    _logger.Info($"BRINOVEL-5523 Exception. c == null: {c == null}message == null{message == null}c.SymbolName == {c?.SymbolName}; c.FramePeriod == {c?.FramePeriod}message.SymbolName == {message?.SymbolName}message.FramePeriod == {message?.FramePeriod}");
                    throw;
                }
            })
            .ToArray();
        // All matching callbacks are removed and run, so one message releases every waiter for the
        // same symbol and frame.
        foreach (var callback in callbacks)
        {
            _callbacks.Remove(callback);
            callback.Callback(smallChartSource, loadedCount);
        }
    }

    private ISmallChartSource? GetByDataMessage(ChartSourceDataMessage message)
    {
        // Returns null before Initialize is called; after that, a message for an unknown pair
        // creates a new source.
        return _storage?.GetOrCreate(message.SymbolName, message.FramePeriod);
    }

    public void Dispose()
    {
        // Only the subscriptions are removed; pending callbacks stay in the list.
        _messageExchanger.Unsubscribe<ReloadedChartSourceDataMessage>(OnReloadedData);
        _messageExchanger.Unsubscribe<LoadedHistoryChartSourceDataMessage>(OnLoadedHistoryData);
        _messageExchanger.Unsubscribe<UpdatedLiveChartSourceDataMessage>(OnUpdatedLiveData);
    }
}
