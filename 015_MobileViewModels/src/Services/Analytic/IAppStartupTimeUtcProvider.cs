/*
 * Exposes the recorded app startup time as a DateTime.
 */
using System;

namespace Mobile.ViewModels.Services.Analytic;

public interface IAppStartupTimeUtcProvider
{
    DateTime StartupTime { get; }
}
