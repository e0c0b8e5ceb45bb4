/*
 * Declares a disposable wrapper holding an indicator and its Small chart source, with separate
 * initialise and calculate steps.
 */
using Mobile.AlgoModel.MarketApi;
using System;
using Mobile.Indicators.Interfaces;

namespace Mobile.AlgoModel.Indicator;

public interface ISmallIndicatorWrapper : IDisposable
{
    ISmallChartSource ChartSource { get; }
    Mobile.Indicators.Interfaces.Indicator Indicator { get; }
    void Initialize();
    void Calculate();
}
