/*
 * Builds the add-chart action button, whose command asks the user to pick a symbol and then
 * creates a chart for that symbol in the currently selected workspace. Create wraps Execute in a
 * navigation command. Execute acts only when the symbol search returns a symbol and the workspace
 * selector is ready and has a selection. Any failure while creating the chart is turned into a
 * generic error message box.
 */
using Core.Container;
using Mobile.Domain.Chart.Workspaces;
using Mobile.ViewModels.Apps.TradeApp.FindSymbol;
using Mobile.ViewModels.Commands.Navigation;
using Mobile.ViewModels.Controls.ActionButton;
using Mobile.ViewModels.Services.Dialogs;
using MobileStrings = Mobile.LocalizedStrings.MobileStrings;

namespace Mobile.ViewModels.Apps.TradeApp.Charts;

[Export(typeof(IAddChartActionButtonViewModelFactory))]
public class AddChartActionButtonViewModelFactory : IAddChartActionButtonViewModelFactory
{
    private readonly IDialogService _dialogService;
    private readonly IFindSymbolService _findSymbolService;
    private readonly INavigationCommandFactory _navigationCommandFactory;
    private readonly IWorkspaceChartService _workspaceChartService;
    private readonly IWorkspaceSelectorService _workspaceSelectorService;

    public AddChartActionButtonViewModelFactory(
        INavigationCommandFactory navigationCommandFactory,
        IFindSymbolService findSymbolService,
        IWorkspaceChartService workspaceChartService,
        IWorkspaceSelectorService workspaceSelectorService,
        IDialogService dialogService)
    {
        _navigationCommandFactory = navigationCommandFactory;
        _findSymbolService = findSymbolService;
        _workspaceChartService = workspaceChartService;
        _workspaceSelectorService = workspaceSelectorService;
        _dialogService = dialogService;
    }

    public IActionButtonViewModel Create()
    {
        // The label is passed as a lambda, so MobileStrings.AddChart is read each time the button
        // asks for it rather than once at creation.
        return new ActionButtonViewModel(_navigationCommandFactory.Create(Execute),
            ActionButtonType.AddChart,
            () => MobileStrings.AddChart);
    }

    /// <summary>
    /// Only the chart creation is inside the try, so an exception from FindSymbolAsync is not
    /// handled here.
    /// </summary>
    private async void Execute()
    {
        var lightSymbol = await _findSymbolService.FindSymbolAsync();
        // All three conditions must hold; a null symbol, a selector that is not ready, or no
        // selected workspace ends the command without any message.
        if (lightSymbol is not null && _workspaceSelectorService.IsReady && _workspaceSelectorService.SelectedWorkspace is not null)
        {
            try
            {
                // No cancellation is wired in, so the creation request runs until it finishes or
                // throws.
                var cancellationToken = Core.Tools.Cancellation.PublicCancellationToken.None;
                var workspaceId = _workspaceSelectorService.SelectedWorkspace.WorkspaceId;
                var symbolName = lightSymbol.Name;

                await _workspaceChartService.CreateChartAsync(workspaceId, symbolName, cancellationToken);
            }
            catch
            {
                // Every exception from the block above ends here and is not rethrown; the user
                // only sees the generic message.
                OnChartCreateError();
            }
        }
    }

    /// <summary>
    /// Called without await from the catch block, so Execute returns before the user dismisses the
    /// dialog.
    /// </summary>
    private async void OnChartCreateError()
    {
        await _dialogService.ShowMessageBoxAsync(
            MobileStrings.Error,
            MobileStrings.WeApologizeForTheInconveniencePleaseTryAgainLaterIfTheProblemPersistsPleaseContactSupport,
            MobileStrings.OK);
    }
}
