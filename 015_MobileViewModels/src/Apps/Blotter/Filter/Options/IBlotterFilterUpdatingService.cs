using System;
using Mobile.Domain.ValueSources;

namespace Mobile.ViewModels.Apps.Blotter.Filter.Options;

/// <summary>
/// Saves the changes of a mutable blotter filter, each after a delay.
/// </summary>
public interface IBlotterFilterUpdatingService : IDisposable
{
    /// <summary>
    /// Saves pending changes now instead of after the delay.
    /// </summary>
    void UpdateImmediately();
    /// <summary>
    /// True once every change made to the filter has been saved.
    /// </summary>
    IValueSource<bool> AllChangesApplied { get; }
}
