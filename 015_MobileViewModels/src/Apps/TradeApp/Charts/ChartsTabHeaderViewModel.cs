/*
 * Header view model for the charts tab. It mirrors the repository's workspace models as view
 * models and keeps the selected one in step with the workspace selector service in both
 * directions. Setting SelectedWorkspace forwards the model to the selector through the field's
 * update callback. The selector's SelectedWorkspaceUpdated event maps the model back to its view
 * model. A change in the repository's ready state resets the selection to the first workspace.
 * CreateWorkspaceCommand asks for a name, then a symbol, then creates the workspace and selects
 * it. Dispose detaches the two handlers that the constructor attached.
 */
using Core.Binding.Core;
using Core.Container;
using Core.Tools.Application.Instrumentation.Log;
using Core.Tools.Cancellation;
using Core.Tools.Threading.SafeFields;
using Mobile.Domain.Chart.Workspaces;
using Mobile.Domain.Repositories.Collections.Sorting;
using Mobile.LocalizedStrings;
using Mobile.ViewModels.Apps.TradeApp.FindSymbol;
using Mobile.ViewModels.Base;
using Mobile.ViewModels.Commands;
using Mobile.ViewModels.Instrumentation.Collections;
using Mobile.ViewModels.PickerPage;
using Mobile.ViewModels.Services.Dialogs;

namespace Mobile.ViewModels.Apps.TradeApp.Charts;

[Export(typeof(IChartsTabHeaderViewModel), InstanceKind.TransientReusable)]
public class ChartsTabHeaderViewModel : ViewModel, IChartsTabHeaderViewModel
{
    private static readonly ILogger _logger = LoggerFactory.GetClassLogger();
    private readonly IChartsWorkspaceRepository _chartsWorkspaceRepository;
    private readonly IDialogService _dialogService;
    private readonly IFindSymbolService _findSymbolService;
    /// <summary>
    /// Holds the selected workspace view model; its change callback, UpdateSelectedWorkspace,
    /// pushes the selection to the selector service.
    /// </summary>
    private readonly IThreadSafeField<IChartsWorkspaceViewModel> _selectedWorkspace;
    private readonly IViewModelCollection<IChartsWorkspaceViewModel> _viewModelCollection;
    private readonly IWorkspaceCreatorService _workspaceCreatorService;
    /// <summary>
    /// Exposed as WorkspacesAreReady; its value comes from the selector service's IsReady through
    /// CalculateWorkspacesAreReady.
    /// </summary>
    private readonly ICalculatedField<bool> _workspacesAreReady;
    private readonly IWorkspaceSelectorService _workspaceSelectorService;
    /// <summary>
    /// UI-thread view over _viewModelCollection, exposed as Workspaces for binding.
    /// </summary>
    private readonly UIThreadCollection<IChartsWorkspaceViewModel> _workspacesUIThreadCollection;

    public ChartsTabHeaderViewModel(
        IChartsWorkspaceRepository chartsWorkspaceRepository,
        IWorkspaceSelectorService workspaceSelectorService,
        IViewModelCollectionFactory viewModelCollectionFactory,
        IDialogService dialogService,
        IMobileRelayCommandFactory mobileRelayCommandFactory,
        Func<IChartsWorkspaceModel, IChartsWorkspaceViewModel> workspaceViewModelFactory,
        IPickerNavigationCommandFactory pickerNavigationCommandFactory,
        IWorkspaceCreatorService workspaceCreatorService,
        IFindSymbolService findSymbolService)
    {
        _chartsWorkspaceRepository = chartsWorkspaceRepository;
        _workspaceSelectorService = workspaceSelectorService;
        _dialogService = dialogService;
        _workspaceCreatorService = workspaceCreatorService;
        _findSymbolService = findSymbolService;

        _workspacesAreReady = CalculatedFields.CreateCalculatedField<bool>(this, nameof(WorkspacesAreReady), CalculateWorkspacesAreReady);

        CreateWorkspaceCommand = mobileRelayCommandFactory.Create(CreateWorkspaceAsync);

        // One view model is made per workspace model in the repository, using the injected
        // workspaceViewModelFactory.
        _viewModelCollection = viewModelCollectionFactory.Create<IChartsWorkspaceModel, IChartsWorkspaceViewModel>(_chartsWorkspaceRepository.Workspaces, workspaceViewModelFactory);
        _workspacesUIThreadCollection = _viewModelCollection.AsUIThreadCollection();
        // Starts as the first workspace view model, or null when the repository has no workspaces
        // yet.
        _selectedWorkspace = ThreadSafeFields.CreateMutable<IChartsWorkspaceViewModel>(
            this,
            _viewModelCollection.FirstOrDefault(),
            UpdateSelectedWorkspace);

        // Both subscriptions are removed again in Dispose.
        _chartsWorkspaceRepository.IsReadyChanged += OnWorkspacesIsReadyChanged;
        _workspaceSelectorService.SelectedWorkspaceUpdated += OnSelectedWorkspaceUpdated;
    }

    public bool WorkspacesAreReady => _workspacesAreReady.Value;
    public IEnumerable<IChartsWorkspaceViewModel> Workspaces => _workspacesUIThreadCollection;

    public IChartsWorkspaceViewModel SelectedWorkspace
    {
        get => _selectedWorkspace.Get();
        set => _selectedWorkspace.Set(value);
    }

    public IMobileCommand CreateWorkspaceCommand { get; }

    private void OnSelectedWorkspaceUpdated()
    {
        // Finds the view model whose Model is the same instance the selector now holds. If none
        // matches, the selection becomes null.
        SelectedWorkspace = _viewModelCollection.FirstOrDefault(x => x.Model == _workspaceSelectorService.SelectedWorkspace);
    }

    private void OnWorkspacesIsReadyChanged()
    {
        // Resets to the first workspace, or to null when the collection is empty.
        SelectedWorkspace = _viewModelCollection.FirstOrDefault();
    }

    private bool CalculateWorkspacesAreReady()
    {
        return _workspaceSelectorService.IsReady;
    }

    /// <summary>
    /// Ignores latestValue and reads the field again. A null selection is never forwarded, so
    /// clearing it (for example, a reset on an empty collection) leaves the selector service
    /// unchanged.
    /// </summary>
    private void UpdateSelectedWorkspace(IChartsWorkspaceViewModel latestValue)
    {
        var workspaceModel = _selectedWorkspace.Get()?.Model;
        if (workspaceModel is null)
        {
            return;
        }

        _logger.Info($"OnUpdate. Setting Current workspace to {workspaceModel}");

        _workspaceSelectorService.SelectWorkspace(workspaceModel);
    }

    /// <summary>
    /// Steps run in this order: name dialog, then symbol search, then creation. An unsuccessful
    /// dialog or a null symbol ends the command before anything is created.
    /// </summary>
    private async void CreateWorkspaceAsync()
    {

        var result = await _dialogService.ShowTextInputDialogAsync(new InputDialogOptions("Create Workspace") { Description = "Enter a name for the workspace" });

        if (!result.IsSuccess)
        {
            return;
        }

        var lightSymbol = await _findSymbolService.FindSymbolAsync();
        if (lightSymbol is null)
        {
            return;
        }

        // Any failure while creating the workspace only shows a generic error message; it is not
        // rethrown.
        try
        {
            var createWorkspaceAsync = await _workspaceCreatorService.CreateWorkspaceAsync(result.Value, lightSymbol.Name, PublicCancellationToken.None);

            // The new workspace is selected through the service, not through SelectedWorkspace.
            // The header's own selection changes only when the service raises
            // SelectedWorkspaceUpdated.
            _workspaceSelectorService.SelectWorkspace(createWorkspaceAsync);
        }
        catch
        {
            await _dialogService.ShowMessageBoxAsync(
                MobileStrings.Error,
                MobileStrings.WeApologizeForTheInconveniencePleaseTryAgainLaterIfTheProblemPersistsPleaseContactSupport,
                MobileStrings.OK);
        }
    }

    public override void Dispose()
    {
        // The handlers are detached before the field is disposed, so they cannot set the selection
        // on a disposed field.
        _chartsWorkspaceRepository.IsReadyChanged -= OnWorkspacesIsReadyChanged;
        _workspaceSelectorService.SelectedWorkspaceUpdated -= OnSelectedWorkspaceUpdated;

        _selectedWorkspace.Dispose();
        base.Dispose();
    }
}
