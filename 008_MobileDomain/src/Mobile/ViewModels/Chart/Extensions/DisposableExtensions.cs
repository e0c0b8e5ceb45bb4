/*
 * Registers a disposable in a caller-owned collection and returns the same instance typed as T, so
 * creating and registering it fit in one expression.
 */
using System;
using System.Collections.Generic;

namespace Mobile.ViewModels.Chart.Extensions;

public static class DisposableExtensions
{
    public static T AddTo<T>(this T disposable, ICollection<IDisposable> container) where T : IDisposable
    {
        ArgumentNullException.ThrowIfNull(disposable);
        ArgumentNullException.ThrowIfNull(container);

        container.Add(disposable);

        return disposable;
    }
}
