/*
 * Maps logical start and end to absolute gravity using the cached right-to-left flag. In an RTL
 * layout, start becomes Right and end becomes Left; otherwise start is Left and end is Right. The
 * flag is read on every access.
 */
using Android.Views;
using Mobile.Droid.Infrastructure.Services.SharedPreferences;

namespace Mobile.Droid.miriNex.Infrastructure.Localization;

public class LtrControlsGravityService : ILtrControlsGravityService
{
    private readonly IDroidCachedCultureUIThreadService _droidCachedCultureUIThreadService;

    public LtrControlsGravityService(IDroidCachedCultureUIThreadService droidCachedCultureUIThreadService)
    {
        _droidCachedCultureUIThreadService = droidCachedCultureUIThreadService;
    }

    public GravityFlags GravityStart => _droidCachedCultureUIThreadService.IsRightToLeftLayout ? GravityFlags.Right : GravityFlags.Left;

    public GravityFlags GravityEnd => _droidCachedCultureUIThreadService.IsRightToLeftLayout ? GravityFlags.Left : GravityFlags.Right;
}
