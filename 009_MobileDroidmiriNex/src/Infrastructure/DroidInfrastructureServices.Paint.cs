/*
 * A static paint cache slot, defaulting to the shared PaintCache instance.
 */
using Mobile.Droid.miriNex.Services.Cache;

namespace Mobile.Droid.Infrastructure;

public static partial class DroidInfrastructureServices
{
    public static PaintCache PaintCache { get; set; } = PaintCache.Instance;
}
