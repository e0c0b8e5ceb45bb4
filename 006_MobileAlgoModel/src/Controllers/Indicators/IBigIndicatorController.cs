using System;

namespace Mobile.AlgoModel.Controllers.Indicators;

/// <summary>
/// Runs one indicator instance for the main thread; disposing it stops the calculation.
/// </summary>
public interface IBigIndicatorController : IDisposable
{
}
