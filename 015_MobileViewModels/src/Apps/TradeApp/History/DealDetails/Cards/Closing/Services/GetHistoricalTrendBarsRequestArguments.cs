/*
 * Immutable, value-equal record holding a time frame, From–To range and count limit.
 */
using Mobile.Domain.TrendBars;
using System;

namespace Mobile.ViewModels.Apps.TradeApp.History.DealDetails.Cards.Closing.Services;

public record GetHistoricalTrendBarsRequestArguments(
    TimeFrame TimeFrame,
    DateTime From,
    DateTime To,
    int CountLimit);
