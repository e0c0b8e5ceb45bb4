/*
 * A global switch, fixed on, for a main-thread mode. The Obsolete message lists the setup that
 * this mode needs.
 */
using System;

namespace Mobile.Domain.Threading
{
    [Obsolete("To use this feature, DroidMainBootstrapperInitializationStrategy must run InitializeSynchronously directly. "
        + "DroidUIThreadExecutor and DroidMainThreadExecutor should be replaced with DroidSingleThreadExecutor in DI container")]
    public static class DroidMainThreadFeature
    {
        public static readonly bool IsOn = true;
    }
}
