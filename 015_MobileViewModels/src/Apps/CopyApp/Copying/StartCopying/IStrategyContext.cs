/*
 * Holds an optional, settable strategy provider, raises Updated, and must be disposed.
 */
using Mobile.Domain.Copy.StrategyProviders;
using System;
using System.Diagnostics.CodeAnalysis;

namespace Mobile.ViewModels.Apps.CopyApp.Copying.StartCopying;

public interface IStrategyContext : IDisposable
{
    [SuppressMessage("ReSharper", "ValueParameterNotUsed")]
    IStrategyProvider? Value { get; set; }

    event Action Updated; 
}
