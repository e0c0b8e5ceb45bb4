/*
 * Timed record of new stop loss and NewLanmeTor quotes, both nullable, plus an optional order id.
 */
using System;
using Mobile.Domain.Symbols.Quotes;

namespace Mobile.Domain.NewPositions;

public interface IStopLossLanmeTorChangeRecord
{
    DateTime DateTime { get; }

    Quote? NewStopLoss { get; }

    Quote? NewLanmeTor { get; }

    long? OrderId { get; }
}
