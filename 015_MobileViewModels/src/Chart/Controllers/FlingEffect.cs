/*
 * Tracks whether a fling is running and notifies listeners. IsInProgress changes before each event
 * is raised, so handlers already see the new state; nothing enforces that start and finish calls
 * are paired.
 */
using Core.Tools.Application.Instrumentation.Log;
using Core.Tools.Extensions;
using System;
using System.Runtime.CompilerServices;

namespace Mobile.ViewModels.Chart.Controllers;

public class FlingEffect
{
    private static readonly ILogger _logger = LoggerFactory.GetClassLogger(nameof(FlingEffect));

    public bool IsInProgress { get; private set; } = false;

    public event Action<int>? FlingStarted;
    public event Action? FlingFinished;

    /// <summary>
    /// The duration in milliseconds is passed unchanged to FlingStarted handlers.
    /// </summary>
    public void RaiseFlingStarted(int flingTimeMilliseconds)
    {
        _logger.Info(nameof(FlingStarted));
        IsInProgress = true;
        FlingStarted.Raise(flingTimeMilliseconds);
    }

    public void RaiseFlingFinished()
    {
        IsInProgress = false;
        _logger.Info(nameof(FlingFinished));
        FlingFinished.Raise();
    }
}
