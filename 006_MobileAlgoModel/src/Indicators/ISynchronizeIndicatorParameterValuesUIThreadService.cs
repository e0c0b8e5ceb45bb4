using System;

namespace Mobile.AlgoModel.Indicators;

/// <summary>
/// Keeps the parameter values of the UI and of the running indicator equal to the indicator
/// settings until disposed.
/// </summary>
public interface ISynchronizeIndicatorParameterValuesUIThreadService : IDisposable
{
}
