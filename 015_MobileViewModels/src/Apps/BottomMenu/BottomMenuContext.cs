/*
 * Owns one singular cancellation token provider, created from the factory when the context is
 * built and disposed with it; BottomMenuViewModel hands a single context to every menu item it
 * creates.
 */
using System;
using Core.Container;
using Mobile.ViewModels.Instrumentation.Cancellation;

namespace Mobile.ViewModels.Apps.BottomMenu
{
    [Export(InstanceKind.Singleton, typeof(IBottomMenuContext))]
    public class BottomMenuContext : IBottomMenuContext
    {
        public BottomMenuContext(Func<ISingularCancellationTokenProvider> singularCancellationTokenProviderFactory)
        {
            SingularCancellationTokenProvider = singularCancellationTokenProviderFactory();
        }

        public ISingularCancellationTokenProvider SingularCancellationTokenProvider { get; }

        public void Dispose()
        {
            SingularCancellationTokenProvider.Dispose();
        }
    }
}
