/*
 * Extends the shared Bbsp target header with a command that opens the long/short details screen
 * for the same symbol and target contexts. The command is enabled only while a target exists, and
 * its can-execute state is re-raised whenever the target changes.
 */
using Core.Binding.Core;
using Core.Container;
using Mobile.Domain.Context;
using Mobile.Domain.Trading.Signals.Bbsp;
using Mobile.ViewModels.Chart.Targets.Bbsp.Details;
using Mobile.ViewModels.Chart.Targets.Common.Context;
using Mobile.ViewModels.Commands.Navigation;
using Mobile.ViewModels.Services.Navigation;

namespace Mobile.ViewModels.Chart.Targets.Bbsp.Shared.LongShort;

[Export(typeof(IBbspLongShortTargetSheetHeaderViewModel), Kind = InstanceKind.FactoryMethod)]
public class BbspLongShortTargetSheetHeaderViewModel : BbspTargetHeaderViewModel, IBbspLongShortTargetSheetHeaderViewModel
{
    private readonly INavigationService _navigationService;
    private readonly IBbspTargetDetailsScreenViewModelFactory _targetDetailsScreenViewModelFactory;

    public BbspLongShortTargetSheetHeaderViewModel(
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
    /// A null target disables the details command.
    /// </summary>
    private bool CanShowDetails() => Target is not null;
    
    private void ShowDetails()
    {
        // The details screen is given this header's own symbol and target contexts.
        var screen = _targetDetailsScreenViewModelFactory.CreateLongShort(SymbolContext, TargetContext);
        _navigationService.Push(screen);
    }

    protected override void OnTargetChanged()
    {
        base.OnTargetChanged();
        
        // TargetUpdated does not reach this override, so the command's enabled state follows only
        // TargetChanged.
        ShowDetailsCommand.RaiseCanExecuteChanged();
    }

    public override void Dispose()
    {
        // Base disposal removes the event handlers first, so OnTargetChanged cannot run against
        // the disposed command.
        base.Dispose();
        
        ShowDetailsCommand.Dispose();
    }
}
