/*
 * Answers a web page's file-input request by opening the system chooser for any openable file and
 * returning the pick to the WebView. OnShowFileChooser stores the WebView's callback, registers
 * this object as a one-time activity-result handler, and starts the chooser with the registration
 * number as its request code. OnActivityResult later matches that code, hands the result to the
 * stored callback and drops the callback.
 */
using Android.App;
using Android.Content;
using Android.Net;
using Android.Runtime;
using Android.Webkit;
using Java.Lang;
using Mobile.Droid.Infrastructure;
using Mobile.Droid.miriNex.Infrastructure.ActivityResultsHandling;

namespace Mobile.Droid.miriNex.Views.WebView
{
  public class FileChooseSupportWebChromeClient : WebChromeClient, IActivityResultsHandler
  {
    private const string AnyFile = "*/*";
    private int? _activityResultSubscriptionNumber;
    private IValueCallback _uploadCallback;

    public void OnActivityResult(int requestCode, [GeneratedEnum] Result resultCode, Intent intent)
    {
      // Results for other request codes, and results that arrive when no callback is pending, are
      // ignored.
      if (requestCode != _activityResultSubscriptionNumber)
        return;

      if (_uploadCallback == null)
        return;

      Uri[] chosenFiles = null;
      // A cancelled pick, or a result with no data path, yields null, which the WebView takes as
      // no file chosen.
      if (intent != null && resultCode == Result.Ok && intent.Data?.Path != null)
        chosenFiles = FileChooserParams.ParseResult((int)resultCode, intent);
      
      _uploadCallback.OnReceiveValue(chosenFiles);
      _uploadCallback = null;
    }

    public override bool OnShowFileChooser(Android.Webkit.WebView webView, IValueCallback filePathCallback, FileChooserParams fileChooserParams)
    {
      base.OnShowFileChooser(webView, filePathCallback, fileChooserParams);
      _uploadCallback = filePathCallback;

      var contentSelectionIntent = new Intent(Intent.ActionGetContent);
      contentSelectionIntent.AddCategory(Intent.CategoryOpenable);
      contentSelectionIntent.SetType(AnyFile);

      var chooserIntent = Intent.CreateChooser(contentSelectionIntent, string.Empty);

      var activity = DroidInfrastructureServices.UIThreadMainActivityProvider.MainActivity;
      // With no main activity, false is returned and no chooser is shown, though the callback
      // stays stored.
      if (activity == null)
        return false;

      _activityResultSubscriptionNumber = DroidInfrastructureServices.ActivityResultsService.RegisterOneTimeHandler(this, nameof(OnShowFileChooser));
      activity.StartActivityForResult(chooserIntent, _activityResultSubscriptionNumber.Value);
      return true;
    }
  }
}
