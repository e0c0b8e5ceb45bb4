using Android.App;
using Android.Content;

namespace Mobile.Droid.miriNex.Infrastructure.ActivityResultsHandling;

/// <summary>
/// Routes activity results that reach the main activity to the handler that asked for them.
/// </summary>
public interface IActivityResultsService
{
    /// <summary>
    /// A new request code whose first result goes to <paramref name="handler"/>; the registration
    /// ends with that result.
    /// </summary>
    int RegisterOneTimeHandler(IActivityResultsHandler handler, string requestName);

    void OnActivityResult(int requestCode, Result resultCode, Intent? data);
}
