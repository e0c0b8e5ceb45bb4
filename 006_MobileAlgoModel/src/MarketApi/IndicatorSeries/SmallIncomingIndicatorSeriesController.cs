using System;
using System.Collections.Generic;
using Mobile.AlgoModel.Dispatchers;
using Mobile.AlgoModel.Messages.MarketApi;

namespace Mobile.AlgoModel.MarketApi.IndicatorSeries;

/// <summary>
/// Loads series of the main-thread side into the base chart source by identity, and keeps them
/// up to date with the updates that follow for those identities.
/// </summary>
public sealed class SmallIncomingIndicatorSeriesController : ISmallIncomingIndicatorSeriesController
{
    private readonly HashSet<string> _identities = new(StringComparer.CurrentCultureIgnoreCase);
    private readonly IMessageExchanger _messageExchanger;
    private ISmallChartSource? _smallChartSource;

    public SmallIncomingIndicatorSeriesController(IMessageExchanger messageExchanger)
    {
        _messageExchanger = messageExchanger;
        _messageExchanger.Subscribe<IndicatorSeriesDataMessage>(OnIndicatorSeriesData);
    }

    public void Initialize(ISmallChartSource smallChartSource)
    {
        _smallChartSource = smallChartSource;
    }

    /// <summary>
    /// Waits for the first values of the series, so the series is registered on the chart source
    /// when this returns.
    /// </summary>
    public void Load(string indicatorSeriesIdentity)
    {
        _identities.Add(indicatorSeriesIdentity);
        _messageExchanger.SendMessageWithResponse<LoadIndicatorSeriesMessage, IndicatorSeriesDataMessage>(
            new LoadIndicatorSeriesMessage(indicatorSeriesIdentity),
            message => string.Equals(message.Identity, indicatorSeriesIdentity, StringComparison.CurrentCultureIgnoreCase));
    }

    private void OnIndicatorSeriesData(IndicatorSeriesDataMessage message)
    {
        if (_smallChartSource == null || !_identities.Contains(message.Identity))
        {
            return;
        }

        _smallChartSource.HandleIncomingIndicatorSeriesUpdate(message.Identity, message.StartIndex, message.Values);
    }

    public void Dispose()
    {
        _messageExchanger.Unsubscribe<IndicatorSeriesDataMessage>(OnIndicatorSeriesData);
    }
}
