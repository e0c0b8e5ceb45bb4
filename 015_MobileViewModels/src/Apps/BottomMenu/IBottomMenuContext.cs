/*
 * Disposable context that gives bottom menu items a singular cancellation token provider.
 */
using System;
using Mobile.ViewModels.Instrumentation.Cancellation;

namespace Mobile.ViewModels.Apps.BottomMenu;

public interface IBottomMenuContext : IDisposable
{
    ISingularCancellationTokenProvider SingularCancellationTokenProvider { get; }
}
