/*
 * A static, settable slot for the web view cache service, null until assigned.
 */
using Mobile.Droid.miriNex.Infrastructure.WebViewsInfrastructure;

namespace Mobile.Droid.Infrastructure;

public static partial class DroidInfrastructureServices
{
    public static IDroidWebViewsCacheService DroidWebViewsCacheService { get; set; }
}
