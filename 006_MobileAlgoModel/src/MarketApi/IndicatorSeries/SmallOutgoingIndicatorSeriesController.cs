using System;
using System.Collections.Generic;
using Mobile.AlgoModel.Dispatchers;
using Mobile.AlgoModel.FrameSource;
using Mobile.AlgoModel.Messages.MarketApi;

namespace Mobile.AlgoModel.MarketApi.IndicatorSeries;

/// <summary>
/// Collects the changes of the registered series between frames and, on each frame, sends every
/// changed series from its first changed bar to the main-thread side in one message per series.
/// </summary>
public sealed class SmallOutgoingIndicatorSeriesController : ISmallOutgoingIndicatorSeriesController
{
    private readonly Dictionary<ISmallOutgoingIndicatorSeries, int> _changedStartIndexes = new();
    private readonly IMessageExchanger _messageExchanger;
    private readonly List<ISmallOutgoingIndicatorSeries> _series = new();
    private readonly ISmallFrameSource _smallFrameSource;

    public SmallOutgoingIndicatorSeriesController(IMessageExchanger messageExchanger, ISmallFrameSource smallFrameSource)
    {
        _messageExchanger = messageExchanger;
        _smallFrameSource = smallFrameSource;
        _smallFrameSource.Frame += OnFrame;
    }

    public void RegisterOutgoingIndicatorSeries(ISmallOutgoingIndicatorSeries indicatorSeries)
    {
        _series.Add(indicatorSeries);
        indicatorSeries.Changed += OnSeriesChanged;
    }

    private void OnSeriesChanged(ISmallIndicatorSeriesBase series, int index)
    {
        var outgoingSeries = (ISmallOutgoingIndicatorSeries)series;
        if (!_changedStartIndexes.TryGetValue(outgoingSeries, out var startIndex) || index < startIndex)
        {
            _changedStartIndexes[outgoingSeries] = index;
        }
    }

    private void OnFrame()
    {
        if (_changedStartIndexes.Count == 0)
        {
            return;
        }

        // Sent in registration order; the pending changes are taken before sending, so a change
        // made while sending is kept for the next frame.
        var changes = new List<IndicatorSeriesDataMessage>();
        foreach (var series in _series)
        {
            if (_changedStartIndexes.Remove(series, out var startIndex))
            {
                changes.Add(new IndicatorSeriesDataMessage(series.Identity, startIndex, series.GetChanges(startIndex)));
            }
        }

        foreach (var message in changes)
        {
            _messageExchanger.SendMessage(message);
        }
    }

    public void Dispose()
    {
        _smallFrameSource.Frame -= OnFrame;
        foreach (var series in _series)
        {
            series.Changed -= OnSeriesChanged;
        }

        _series.Clear();
        _changedStartIndexes.Clear();
    }
}
