/*
 * Holds the list of warnings shown before copying is restarted, rebuilding it whenever the restart
 * validator updates or the current culture changes. A rebuild disposes and removes the old warning
 * view models, then adds new ones only if the validator allows copying to start. When copying may
 * start, the list holds one warning for each violated rule whose result is a warning, then a fixed
 * warning that positions will open at once, then one for the equity stop loss of the selected
 * account. The list is exposed to views through a UI thread collection wrapper.
 */
using System.Linq;
using System.Collections.Generic;
using Core.Container;
using Core.Tools.Collections;
using Core.Tools.Extensions;
using Core.Tools.NotifyPropertyChanged;
using Mobile.Domain.Copy.Followers.CopyingManagement.RestartCopying.Validation;
using Mobile.Domain.Copy.Followers.CopyingManagement.StartCopying.AccountSelector;
using Mobile.Domain.Copy.Followers.CopyingManagement.StartCopying.Validation;
using Mobile.Domain.Copy.Followers.CopyingManagement.StartCopying.Validation.Rules;
using Mobile.Domain.Localization;
using Mobile.ViewModels.Apps.CopyApp.Copying.StartCopying.Warnings;
using Mobile.ViewModels.Base;
using Mobile.ViewModels.Instrumentation.Collections;
// ReSharper disable LocalizableElement

namespace Mobile.ViewModels.Apps.CopyApp.Copying.RestartCopying
{
    [Export(InstanceKind.PerDependency, typeof(IRestartCopyingWarningsViewModel))]
    public class RestartCopyingWarningsViewModel :
        ViewModel, IRestartCopyingWarningsViewModel, ICurrentCultureChangedListener
    {
        #region Fields

        private readonly ICanRestartCopyValidator _canRestartCopyValidator;
        /// <summary>
        /// Backing list that is filled and cleared here; views see it only through
        /// WarningViewModels.
        /// </summary>
        private readonly FastObservableCollection<IWarningViewModel> _warningViewModels =
            new FastObservableCollection<IWarningViewModel>();

        private readonly ICurrentCultureService _currentCultureService;
        private readonly ISelectedAccountProvider _selectedAccountProvider;
        private readonly IWarningViewModelFactory _warningViewModelFactory;

        #endregion

        #region Construction

        public RestartCopyingWarningsViewModel(
            ICanRestartCopyValidator canRestartCopyValidator,
            ISelectedAccountProvider selectedAccountProvider,
            IWarningViewModelFactory warningViewModelFactory,
            ICurrentCultureService currentCultureService)
        {
            _canRestartCopyValidator = canRestartCopyValidator;
            _selectedAccountProvider = selectedAccountProvider;
            _warningViewModelFactory = warningViewModelFactory;
            _currentCultureService = currentCultureService;
            // The wrapper is created before the first rebuild so it is in place when items are
            // added.
            WarningViewModels = _warningViewModels.AsUIThreadCollection();
            // Filled once before subscribing, so the list is correct even if the validator never
            // raises Updated.
            UpdateWarningViewModelsList();
            _canRestartCopyValidator.Updated += UpdateWarningViewModelsList;
            // A culture change rebuilds the list, so every warning view model is created again
            // under the new culture.
            _currentCultureService.CurrentCultureChangedEvent.AddListener(this, true);
        }

        #endregion

        #region Event handling

        public void OnCurrentCultureChanged()
        {
            UpdateWarningViewModelsList();
        }

        #endregion

        #region Properties

        public Instrumentation.Collections.IUIThreadCollection<IWarningViewModel> WarningViewModels { get; }

        #endregion

        #region Implementation

        private void UpdateWarningViewModelsList()
        {
            // Old warning view models are disposed before removal, because each rebuild creates
            // new instances and nothing else holds the old ones.
            DisposeAndClearViewModels();

            // When copying cannot start, the list stays empty: no rule warnings and neither of the
            // fixed warnings.
            if (_canRestartCopyValidator.CanStartCopy)
            {
                // Rules with other results are left out; only those that produced a warning become
                // entries.
                var warningRules = _canRestartCopyValidator.ViolatedRules.Where(r =>
                    r.Result == RuleResult.Warning);

                _warningViewModels.AddRange(warningRules
                    .Select(r => _warningViewModelFactory.CreateWarningViewModel(r.RuleKind)));

                // These two warnings are added on every rebuild where copying can start, after the
                // rule warnings, whether or not any rule was violated.
                _warningViewModels.Add(_warningViewModelFactory.CreatePositionsWillImmediatelyOpenWarningViewModel());

                _warningViewModels.Add(
                    _warningViewModelFactory.CreateEquityStopLossWillBeAppliedWarning(_selectedAccountProvider));
            }
        }

        private void DisposeAndClearViewModels()
        {
            _warningViewModels.DisposeAllDisposable();
            _warningViewModels.Clear();
        }

        /// <summary>
        /// Handlers are removed first so no rebuild can run while the warnings and the wrapper are
        /// being disposed.
        /// </summary>
        public override void Dispose()
        {
            _canRestartCopyValidator.Updated -= UpdateWarningViewModelsList;
            _currentCultureService.CurrentCultureChangedEvent.RemoveListener(this);
            DisposeAndClearViewModels();
            WarningViewModels.Dispose();

            base.Dispose();
        }

        #endregion
    }
}
