using System;

namespace Mobile.Droid.miriNex.Navigation;

/// <summary>
/// Raised on the UI thread once the fragments shown match the navigation back stack again.
/// </summary>
public interface IUIThreadNavigationEvents
{
    event Action UIBackStackChanged;

    void RaiseUIBackStackChanged();
}
