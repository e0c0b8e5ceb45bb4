/*
 * Keeps the warning list of the start copying screen in step with the start copy validator. The
 * constructor builds the list once, then rebuilds it on every validator update and culture change.
 * Each rebuild first disposes and clears the old entries. When copying may start, it adds one
 * entry per violated rule whose result is Warning, then the positions-open and equity-stop-loss
 * notices. Dispose detaches both triggers before it disposes the entries, so no rebuild can run on
 * a disposed list.
 */
using System.Linq;
using Core.Tools.Collections;
using Core.Tools.Extensions;
using Mobile.Domain.Copy.Followers.CopyingManagement.StartCopying.AccountSelector;
using Mobile.Domain.Copy.Followers.CopyingManagement.StartCopying.Validation;
using Mobile.Domain.Copy.Followers.CopyingManagement.StartCopying.Validation.Rules;
using Mobile.Domain.Localization;
using Mobile.ViewModels.Apps.CopyApp.Copying.StartCopying.Warnings;
using Mobile.ViewModels.Base;
using Mobile.ViewModels.Instrumentation.Collections;

namespace Mobile.ViewModels.Apps.CopyApp.Copying.StartCopying;

/// <summary>
/// Warnings of the start copying screen, as on the restart screen: while copying may start, the
/// rules that only warn, then the two notices that positions open at once and that the equity stop
/// loss applies. The list is rebuilt when the rules or the culture change.
/// </summary>
[Export(InstanceKind.PerDependency, typeof(IStartCopyingWarningsViewModel))]
public sealed class StartCopyingWarningsViewModel : ViewModel, IStartCopyingWarningsViewModel, ICurrentCultureChangedListener
{
    private readonly ICanStartCopyValidator _canStartCopyValidator;
    private readonly ICurrentCultureService _currentCultureService;
    private readonly ISelectedAccountProvider _selectedAccountProvider;
    private readonly IWarningViewModelFactory _warningViewModelFactory;
    /// <summary>
    /// Backing list that owns its entries; only this class adds to it, and the entries are disposed
    /// here on every rebuild and in Dispose.
    /// </summary>
    private readonly FastObservableCollection<IWarningViewModel> _warningViewModels = new();

    public StartCopyingWarningsViewModel(ICanStartCopyValidator canStartCopyValidator,
                                         ISelectedAccountProvider selectedAccountProvider,
                                         IWarningViewModelFactory warningViewModelFactory,
                                         ICurrentCultureService currentCultureService)
    {
        _canStartCopyValidator = canStartCopyValidator;
        _selectedAccountProvider = selectedAccountProvider;
        _warningViewModelFactory = warningViewModelFactory;
        _currentCultureService = currentCultureService;
        // The UI-thread wrapper exposes the same backing list, so rebuilds become visible through
        // WarningViewModels.
        WarningViewModels = _warningViewModels.AsUIThreadCollection();
        // Built before the handlers are attached, so the list is complete from construction even
        // if no update ever arrives.
        UpdateWarningViewModels();
        _canStartCopyValidator.Updated += UpdateWarningViewModels;
        _currentCultureService.CurrentCultureChangedEvent.AddListener(this, true);
    }

    public IUIThreadCollection<IWarningViewModel> WarningViewModels { get; }

    public void OnCurrentCultureChanged() => UpdateWarningViewModels();

    private void UpdateWarningViewModels()
    {
        // Disposing before clearing releases the subscriptions that the old entries hold, such as
        // those of the equity stop loss warning.
        _warningViewModels.DisposeAllDisposable();
        _warningViewModels.Clear();
        // When copying cannot start, the list stays empty and the two notices are not shown
        // either.
        if (!_canStartCopyValidator.CanStartCopy)
            return;

        // Rules keep the validator's order. For example, with two violated rules of which only the
        // leverage rule has the Warning result, the list ends with three entries: the leverage
        // warning and the two notices.
        _warningViewModels.AddRange(_canStartCopyValidator.ViolatedRules
                                                          .Where(rule => rule.Result == RuleResult.Warning)
                                                          .Select(rule => _warningViewModelFactory.CreateWarningViewModel(rule.RuleKind)));
        _warningViewModels.Add(_warningViewModelFactory.CreatePositionsWillImmediatelyOpenWarningViewModel());
        _warningViewModels.Add(_warningViewModelFactory.CreateEquityStopLossWillBeAppliedWarning(_selectedAccountProvider));
    }

    public override void Dispose()
    {
        // Detached first, so that an update arriving during disposal cannot rebuild the list.
        _canStartCopyValidator.Updated -= UpdateWarningViewModels;
        _currentCultureService.CurrentCultureChangedEvent.RemoveListener(this);
        _warningViewModels.DisposeAllDisposable();
        _warningViewModels.Clear();
        WarningViewModels.Dispose();
        base.Dispose();
    }
}
