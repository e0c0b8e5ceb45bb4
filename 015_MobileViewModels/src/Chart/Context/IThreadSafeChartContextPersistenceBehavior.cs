using System;

namespace Mobile.ViewModels.Chart.Context;

/// <summary>
/// Keeps a chart's saved state in step with its thread-safe chart context while it lives.
/// </summary>
public interface IThreadSafeChartContextPersistenceBehavior : IDisposable
{
}
