using System;

namespace Mobile.AlgoModel.Controllers;

/// <summary>
/// Serves the bars of one symbol and period to an algo thread and writes back the indicator
/// series it computes, until disposed.
/// </summary>
public interface IMobileChartSeriesController : IDisposable
{
}
