/*
 * Shows a modal confirmation that an update is available and, if the user confirms, opens the
 * platform store. ShowDialog only starts an operation that the constructor creates once from the
 * singular async operation factory, and that operation runs ShowConfirmation. Dispose disposes
 * that operation.
 */
using Core.Container;
using Core.Tools.Cancellation;
using Mobile.Domain.Application;
using Mobile.Domain.Async;
using Mobile.LocalizedStrings;
using Mobile.ViewModels.Services.Dialogs;
using System;
using System.Threading.Tasks;

namespace Mobile.Infrastructure.Application.ApplicationVersion
{
  [Export(InstanceKind.SingleInstance, typeof(IShowDialogOnUpdateAvailableService))]
  public class ShowDialogOnUpdateAvailableService : IShowDialogOnUpdateAvailableService
  {
    public ShowDialogOnUpdateAvailableService(
      IDialogService dialogService,
      IPlatformStoreService platformStoreService,
      ISingularAsyncOperationFactory singularAsyncOperationFactory)
    {
      _dialogService = dialogService;
      _platformStoreService = platformStoreService;

      _singularAsyncOperation = singularAsyncOperationFactory.Create(
        nameof(ShowDialogOnUpdateAvailableService),
        ShowConfirmation);
    }

    public void ShowDialog()
    {
      _singularAsyncOperation.Start();
    }

    private async Task ShowConfirmation(IPublicCancellationToken cancellationToken)
    {
      var buttonPressResult = await _dialogService.ShowModalConfirmationAsync(
        MobileStrings.AppUpdate_UpdateAvailable,
        MobileStrings.UpdateAppSoft,
        MobileStrings.UpdateVerb,
        MobileStrings.Later);

      // Only a result that succeeded with true leads to the store; any other outcome leaves the
      // application as it is.
      if (buttonPressResult.SucceededWith(true))
      {
        UpdateApplication();
      }
    }

    private void UpdateApplication()
    {
      // The result of TryGoToStore is not inspected.
      _platformStoreService.TryGoToStore();
    }

    public void Dispose()
    {
      _singularAsyncOperation.Dispose();
    }

    private readonly IDialogService _dialogService;
    private readonly IPlatformStoreService _platformStoreService;
    private readonly ISingularAsyncOperation _singularAsyncOperation;
  }
}
