/*
 * Times how long one response takes to handle, in milliseconds, when performance tracing is
 * enabled; with tracing off both calls return at once.
 */
using System;
using Core.Container;
using Mobile.Connection.Connection;
using Mobile.Infrastructure.Connection;

namespace Mobile.Infrastructure.Connection {
  [Export (InstanceKind.Singleton, typeof (IResponsePublisherPerformanceMonitor))]
  public class ResponsePublisherPerformanceMonitor : IResponsePublisherPerformanceMonitor {
    /// <summary>
    /// One field serves one pair of calls, so BeforeResponseHandled must run before its matching
    /// AfterResponseHandled.
    /// </summary>
    DateTime _startTime;

    public void BeforeResponseHandled () {
      if (!PerformanceTracingOptions.IsTracingEnabled) { return; }

      _startTime = DateTime.UtcNow;
    }

    public void AfterResponseHandled (Type responseType) {
      if (!PerformanceTracingOptions.IsTracingEnabled) { return; }

      _ = (DateTime.UtcNow - _startTime).TotalMilliseconds;
    }
  }
}
