/*
 * Asks for storage read or write permission through MAUI Permissions on the UI thread. After a
 * second or later denied request of the same kind, it shows an error dialog asking the user to
 * check permissions and restart. The same dialog is shown for any PermissionException passed to
 * TryHandleExceptionAndShowDialogIfNeeded. The check and request methods are virtual, so
 * subclasses can replace the platform calls.
 */
using Core.Container;
using Core.Tools;
using Core.Tools.Application.Instrumentation.Log;
using Core.Tools.Cancellation;
using Mobile.Domain.Services;
using Mobile.LocalizedStrings;
using Mobile.ViewModels.Services.Dialogs;
using Microsoft.Maui.ApplicationModel;

namespace Mobile.Infrastructure.Services;

[Export(typeof(IAppPermissionsService), InstanceKind.Single)]
public class AppPermissionsService : IAppPermissionsService
{
    private static readonly ILogger _logger = LoggerFactory.GetClassLogger(nameof(AppPermissionsService));

    /// <summary>
    /// Lazy, so the dialog service is resolved only when a dialog is first shown.
    /// </summary>
    private readonly Lazy<IDialogService> _dialogServiceLazy;

    /// <summary>
    /// The counters are never reset, even after a grant. The first denial returns false silently,
    /// and the second and every later denial also show the dialog.
    /// </summary>
    private int _readRequestsCount;
    private int _writeRequestsCount;

    public AppPermissionsService(Lazy<IDialogService> dialogServiceLazy)
    {
        _dialogServiceLazy = dialogServiceLazy;
    }

    public async Task<bool> RequestStorageWriteAsync()
    {
        var result = await CheckStorageWriteAsync();

        if (result)
            return result;

        _writeRequestsCount++;

        if (_writeRequestsCount >= 2)
            await ShowMissingPermissionsNotificationAsync();

        return false;
    }

    public async Task<bool> RequestStorageReadAsync()
    {
        var result = await CheckStorageReadAsync();

        if (result)
            return result;

        _readRequestsCount++;

        if (_readRequestsCount >= 2)
            await ShowMissingPermissionsNotificationAsync();

        return result;
    }

    /// <summary>
    /// Returns true only when the exception was a PermissionException and the dialog has been
    /// shown. For any other exception it returns false and does nothing, leaving handling to the
    /// caller.
    /// </summary>
    public async Task<bool> TryHandleExceptionAndShowDialogIfNeeded(Exception e)
    {
        if (e is not PermissionException)
            return false;

        await ShowMissingPermissionsNotificationAsync();

        return true;
    }

    protected virtual Task<bool> CheckStorageWriteAsync()
    {
        return RequestAsync<Permissions.StorageWrite>();
    }

    protected virtual Task<bool> CheckStorageReadAsync()
    {
        return RequestAsync<Permissions.StorageRead>();
    }

    private async Task ShowMissingPermissionsNotificationAsync()
    {
        await _dialogServiceLazy.Value.ShowMessageBoxAsync(
            MobileStrings.Error,
            MobileStrings.MakeSureYouHaveTheCorrectPermissionsForThisActionAndRestartTheApplication,
            MobileStrings.OK);
    }

    /// <summary>
    /// Checks the current status first and prompts the user only when it is not already granted.
    /// This runs on the UI thread at high priority.
    /// </summary>
    protected virtual async Task<bool> RequestAsync<T>() where T : Permissions.BasePermission, new()
    {
        var permissionGrantedTaskCompletionSource = new TaskCompletionSource<bool>();

        await InfrastructureServices.UIThreadDispatcher.ExecuteAsync(async () =>
        {
            try
            {
                var result = await Permissions.CheckStatusAsync<T>();

                if(result != PermissionStatus.Granted)
                {
                    _logger.Info($"Show request permissions");
                    result = await Permissions.RequestAsync<T>();
                    _logger.Info($"Choice permission: {result}");
                }
                // Only Granted yields true; any other status yields false.
                permissionGrantedTaskCompletionSource.TrySetResult(result == PermissionStatus.Granted);
            }
            catch (Exception e)
            {
                // Exceptions raised on the UI thread are passed to the awaiting caller through the
                // completion source instead of being lost inside the dispatched delegate.
                permissionGrantedTaskCompletionSource.TrySetException(e);
            }
        }, nameof(AppPermissionsService) + "." + nameof(RequestAsync), Core.Tools.Threading.Dispatcher.DispatcherPriority.High, PublicCancellationToken.None);

        return await permissionGrantedTaskCompletionSource.Task;
    }
}
