/*
 * Holds the current main activity through a weak reference. It exposes the activity through two
 * explicit interface properties, one for main-thread callers and one for UI-thread callers, and
 * each asserts its own thread. Setting or clearing the activity raises Changed.
 */
using Core.Tools.Extensions;
using Core.Tools.Threading.Asserts;
using Mobile.Droid.miriNex.Infrastructure.App;
using System;

namespace Mobile.Droid.miriNex.Services.MainActivity;

using Mobile.Droid.miriNex.Views.Main;

public class MainActivityProvider : IUIThreadMainActivityProvider, IMainThreadMainActivityProvider
{
    /// <summary>
    /// The weak reference lets an activity be collected even if it is never cleared here; after
    /// that the getter returns null.
    /// </summary>
    private readonly WeakReference<MainActivity> _mainActivityWeakReference = new(default);

    MainActivity IMainThreadMainActivityProvider.MainActivity
    {
        get
        {
            ThreadAssert.IsMain();
            return GetMainActivityOrNull();
        }
    }

    MainActivity IUIThreadMainActivityProvider.MainActivity
    {
        get
        {
            ThreadAssert.IsUI();
            return GetMainActivityOrNull();
        }
    }

    public event Action Changed;

    public void SetActivity(MainActivity mainActivity)
    {
        ThreadAssert.IsUI();
        _mainActivityWeakReference.SetTarget(mainActivity);
        Changed.Raise();
    }

    public void OnActivityDestroyed(MainActivity mainActivity)
    {
        ThreadAssert.IsUI();
        // Clearing only when the destroyed activity is the current one keeps a newer activity that
        // was set before the older one's destroy callback arrived.
        if (GetMainActivityOrNull() == mainActivity)
        {
            SetActivity(null);
        }
    }

    private MainActivity GetMainActivityOrNull()
    {
        _mainActivityWeakReference.TryGetTarget(out var result);
        return result;
    }
}
