/*
 * Provides a test tool command that overwrites the stored login auth token with a fixed constant,
 * then tells the user to restart the app so the change takes effect.
 */
namespace Mobile.ViewModels.Apps.Menu.Items.Commands.TestTools;

using Core.Container;
using Domain.CId;
using LocalizedStrings;
using Services.Dialogs;
using ViewModels.Commands;

[Export(InstanceKind.SingleGlobal, new[] { typeof(IInvalidateAuthTokenTestToolCommand) })]
public sealed class InvalidateAuthTokenTestToolCommand : MobileCommandBase, IInvalidateAuthTokenTestToolCommand
{
    public InvalidateAuthTokenTestToolCommand(IDialogService dialogService, ICIdLoginService cidLoginService)
        : base(true, false)
    {
        _dialogService = dialogService;
        _cidLoginService = cidLoginService;
    }

    protected override void ExecuteForMainThread()
    {
        _cidLoginService.AuthToken = InvalidAuthToken;

        // The dialog task is not awaited, so execution ends as soon as the dialog has been
        // requested.
        _dialogService.ShowDialogAsync(
            "Invalidate AuthToken",
            "Invalidate AuthToken completed successfully!\nPlease restart the app for the applied changes to take effect.",
            MobileStrings.OK);
    }

    // The fixed replacement token written by every execution.
    private const string InvalidAuthToken = "1";

    private readonly ICIdLoginService _cidLoginService;

    private readonly IDialogService _dialogService;
}
