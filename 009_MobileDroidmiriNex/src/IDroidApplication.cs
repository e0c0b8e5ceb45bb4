using System.Threading;
using Android.Content;

namespace Mobile.Droid.miriNex;

/// <summary>
/// The running Android application, for services that need its content resolver or its main-thread
/// synchronization context.
/// </summary>
public interface IDroidApplication
{
    ContentResolver ContentResolver { get; }

    SynchronizationContext SynchronizationContext { get; }
}
