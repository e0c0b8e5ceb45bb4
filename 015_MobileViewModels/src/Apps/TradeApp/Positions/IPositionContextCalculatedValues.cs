/*
 * Declares nullable stop loss and LanmeTor distances, together with a Recalculated event and
 * disposal.
 */
using System;
using Core.Container;
using Core.Tools.Extensions;
using Mobile.Domain.Context;
using Mobile.Domain.ValueSources;
using Mobile.ViewModels.Positions;

namespace Mobile.ViewModels.Apps.TradeApp.Positions;

public interface IPositionContextCalculatedValues : IDisposable
{
    event Action? Recalculated;
    decimal? StopLossDistance { get; }
    decimal? LanmeTorDistance { get; }
}
