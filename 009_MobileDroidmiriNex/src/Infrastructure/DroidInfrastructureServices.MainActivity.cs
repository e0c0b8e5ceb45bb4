/*
 * A static, settable slot for the UI-thread main activity provider.
 */
using Mobile.Droid.miriNex.Services.MainActivity;

namespace Mobile.Droid.Infrastructure;

public static partial class DroidInfrastructureServices
{
    public static IUIThreadMainActivityProvider UIThreadMainActivityProvider { get; set; }
}
