/*
 * Spark chart state: a read-only list of double points, a direction type, and a flag that tells
 * whether data exists.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;

namespace Mobile.ViewModels.Apps.TradeApp.Watchlist.Chart;

public interface ISparkChartViewModel : INotifyPropertyChanged, IDisposable
{
    IReadOnlyList<double> Points { get; }
    SparkChartDirectionType DirectionType { get; }
    bool HasData { get; }
}
