/*
 * Opens an attachment, given as a URI string, in an app the user picks. PreviewAsync parses the
 * string, and CreateIntent builds a view intent whose MIME type comes from the injected detection
 * service and which grants read access to the URI. CreateChooserIntent wraps that intent in a
 * chooser, and StartActivity launches it from the application context.
 */
using Android.App;
using Android.Content;
using Android.Net;
using Mobile.Domain.Chat.Attachments;
using Mobile.Droid.miriNex.Services;

namespace Mobile.Droid.miriNex.Infrastructure.Chat;

public class DroidAttachmentByUriPreviewService : IAttachmentPreviewService
{
    private readonly IMimeTypeDetectionService _mimeTypeDetectionService;

    public DroidAttachmentByUriPreviewService(IMimeTypeDetectionService mimeTypeDetectionService)
    {
        _mimeTypeDetectionService = mimeTypeDetectionService;
    }

    public System.Threading.Tasks.Task PreviewAsync(string uri)
    {
        Uri androidUri = Uri.Parse(uri); 
        StartActivity(CreateChooserIntent(CreateIntent(androidUri)));
        // The launch is started synchronously, so a finished task is returned. The task completes
        // before the user picks any app.
        return System.Threading.Tasks.Task.CompletedTask;
    }

    private Intent CreateIntent(Uri uri)
    {
        var intent = new Intent(Intent.ActionView);
        intent.SetDataAndType(uri, _mimeTypeDetectionService.GetMimeTypeFromUri(uri));
        intent.SetFlags(ActivityFlags.GrantReadUriPermission);
        return intent;
    }

    private static Intent? CreateChooserIntent(Intent intent)
    {
        var chooserIntent = Intent.CreateChooser(intent, string.Empty);
            
        chooserIntent?.SetFlags(ActivityFlags.NewTask | ActivityFlags.ClearTop | ActivityFlags.LaunchAdjacent);
        return chooserIntent;
    }

    private static void StartActivity(Intent? chooserIntent)
    {
        Application.Context.StartActivity(chooserIntent); 
    }
}
