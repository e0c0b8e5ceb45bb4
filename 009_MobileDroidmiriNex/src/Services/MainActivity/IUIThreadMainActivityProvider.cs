using System;

namespace Mobile.Droid.miriNex.Services.MainActivity;

using Mobile.Droid.miriNex.Views.Main;

/// <summary>
/// The current main activity, read and set on the UI thread.
/// </summary>
public interface IUIThreadMainActivityProvider
{
    MainActivity MainActivity { get; }

    event Action Changed;

    void SetActivity(MainActivity mainActivity);

    void OnActivityDestroyed(MainActivity mainActivity);
}
