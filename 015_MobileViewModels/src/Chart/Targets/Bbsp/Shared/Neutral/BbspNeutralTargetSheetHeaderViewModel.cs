/*
 * Neutral counterpart of the long/short sheet header. It extends the shared Bbsp header with a
 * command that opens the neutral details screen for the same symbol and target contexts. The
 * command is enabled only while the target context holds a target, and its state is re-evaluated
 * on each target change.
 */
using Core.Binding.Core;
using Core.Container;
using Mobile.Domain.Context;
using Mobile.Domain.Trading.Signals.Bbsp;
using Mobile.ViewModels.Chart.Targets.Bbsp.Details;
using Mobile.ViewModels.Chart.Targets.Common.Context;
using Mobile.ViewModels.Commands.Navigation;
using Mobile.ViewModels.Services.Navigation;

namespace Mobile.ViewModels.Chart.Targets.Bbsp.Shared.Neutral;

[Export(typeof(IBbspNeutralTargetSheetHeaderViewModel), Kind = InstanceKind.FactoryMethod)]
public class BbspNeutralTargetSheetHeaderViewModel : BbspTargetHeaderViewModel, IBbspNeutralTargetSheetHeaderViewModel
{
    private readonly INavigationService _navigationService;
    private readonly IBbspTargetDetailsScreenViewModelFactory _targetDetailsScreenViewModelFactory;

    public BbspNeutralTargetSheetHeaderViewModel(
        ISymbolContext symbolContext,
        ITargetContext<IBbspTarget> targetContext,
        INavigationCommandFactory navigationCommandFactory,
        INavigationService navigationService,
        IBbspTargetDetailsScreenViewModelFactory targetDetailsScreenViewModelFactory) : base(symbolContext, targetContext)
    {
        _navigationService = navigationService;
        _targetDetailsScreenViewModelFactory = targetDetailsScreenViewModelFactory;
        
        ShowDetailsCommand = navigationCommandFactory.Create(ShowDetails, CanShowDetails);
    }

    public IMobileCommand ShowDetailsCommand { get; }
    
    /// <summary>
    /// Reads the context directly, which gives the same value as the inherited Target property.
    /// </summary>
    private bool CanShowDetails() => TargetContext.Target is not null;
    
    private void ShowDetails()
    {
        var screen = _targetDetailsScreenViewModelFactory.CreateNeutral(SymbolContext, TargetContext);
        _navigationService.Push(screen);
    }

    protected override void OnTargetChanged()
    {
        base.OnTargetChanged();
        
        // Only TargetChanged reaches this override; TargetUpdated refreshes the texts without
        // re-raising can-execute.
        ShowDetailsCommand.RaiseCanExecuteChanged();
    }

    public override void Dispose()
    {
        // Base disposal removes the event handlers first, so no target change can reach the
        // command after it is disposed.
        base.Dispose();
        
        ShowDetailsCommand.Dispose();
    }
}
