using Android.App;
using Android.Content;

namespace Mobile.Droid.miriNex.Infrastructure.ActivityResultsHandling;

/// <summary>
/// Receives the result of an activity it started through a request code from
/// <see cref="IActivityResultsService.RegisterOneTimeHandler"/>.
/// </summary>
public interface IActivityResultsHandler
{
    void OnActivityResult(int requestCode, Result resultCode, Intent? data);
}
