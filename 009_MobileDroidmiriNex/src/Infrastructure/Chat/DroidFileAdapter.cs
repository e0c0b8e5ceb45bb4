using System;
using System.Threading.Tasks;
using Android.App;
using Android.Content;
using Core.Tools.Cancellation;
using Core.Tools.Threading.Dispatcher;
using Mobile.Domain.Async;
using Mobile.Domain.Services.Files;
using Mobile.Droid.Infrastructure.Chat.Attachments;
using Mobile.Droid.miriNex.Infrastructure.ActivityResultsHandling;
using Mobile.Droid.miriNex.Services.MainActivity;

namespace Mobile.Droid.miriNex.Infrastructure.Chat;

/// <summary>
/// A file the user picks with the system's chooser (gallery, files, camera apps), read from the URI
/// that the picker gives back. A cancelled pick, or one without a readable file, gives null. Picking
/// content asks for no permission, so PermissionRequestFailed is never raised.
/// </summary>
public sealed class DroidFileAdapter : AsyncInitializationObject, IFileAdapter, IActivityResultsHandler
{
    private const string AnyFile = "*/*";

    private readonly IActivityResultsService _activityResultsService;
    private readonly IUIThreadMainActivityProvider _uiThreadMainActivityProvider;
    private readonly IUIThreadDispatcher _uiThreadDispatcher;
    private readonly IDroidSharedAttachmentReader _attachmentReader;
    private TaskCompletionSource<IFile?>? _pick;

    public DroidFileAdapter(IActivityResultsService activityResultsService, IUIThreadMainActivityProvider uiThreadMainActivityProvider,
        IUIThreadDispatcher uiThreadDispatcher, IDroidSharedAttachmentReader attachmentReader)
    {
        _activityResultsService = activityResultsService;
        _uiThreadMainActivityProvider = uiThreadMainActivityProvider;
        _uiThreadDispatcher = uiThreadDispatcher;
        _attachmentReader = attachmentReader;
    }

    public bool IsAvailable => true;

    public event Action? PermissionRequestFailed;

    public async Task<IFile> GetAsync(IPublicCancellationToken publicCancellationToken)
    {
        var pick = new TaskCompletionSource<IFile?>(TaskCreationOptions.RunContinuationsAsynchronously);
        await _uiThreadDispatcher.ExecuteAsync(() => StartPicker(pick), nameof(DroidFileAdapter));
        return (await pick.Task)!;
    }

    public void OnActivityResult(int requestCode, Result resultCode, Intent? data)
    {
        var uri = resultCode == Result.Ok ? data?.Data?.ToString() : null;
        _pick?.TrySetResult(uri is null ? null : _attachmentReader.GetFile(uri));
        _pick = null;
    }

    private void StartPicker(TaskCompletionSource<IFile?> pick)
    {
        var activity = _uiThreadMainActivityProvider.MainActivity;
        if (activity is null)
        {
            pick.TrySetResult(null);
            return;
        }

        // A pick that is still open when another starts is given up.
        _pick?.TrySetResult(null);
        _pick = pick;
        var intent = new Intent(Intent.ActionGetContent);
        intent.AddCategory(Intent.CategoryOpenable);
        intent.SetType(AnyFile);
        activity.StartActivityForResult(Intent.CreateChooser(intent, string.Empty), _activityResultsService.RegisterOneTimeHandler(this, nameof(GetAsync)));
    }
}
