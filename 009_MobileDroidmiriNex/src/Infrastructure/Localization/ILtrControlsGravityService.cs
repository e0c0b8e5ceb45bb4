using Android.Views;

namespace Mobile.Droid.miriNex.Infrastructure.Localization;

/// <summary>
/// Absolute gravity for the logical start and end of controls laid out left to right.
/// </summary>
public interface ILtrControlsGravityService
{
    GravityFlags GravityStart { get; }

    GravityFlags GravityEnd { get; }
}
