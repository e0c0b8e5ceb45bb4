using System;

namespace Mobile.AlgoModel.Indicators;

/// <summary>
/// Keeps the drawn line styles equal to the indicator settings until disposed.
/// </summary>
public interface ISynchronizeIndicatorLineStylesUIThreadService : IDisposable
{
}
