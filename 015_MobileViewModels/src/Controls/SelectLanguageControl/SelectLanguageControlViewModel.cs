/*
 * Shows the current culture as a language name and lets the user pick another one on a picker
 * page. The picker service is resolved lazily on the first tap, and the picked culture is applied
 * through the culture service, whose user-change event then refreshes both displayed properties. A
 * private cancellation token, cancelled in Dispose, ends a picker that is still open.
 */
using System;
using System.Linq;
using Core.Binding.Core;
using Core.Container;
using Core.Tools.Application.Instrumentation.Log;
using Core.Tools.Cancellation;
using Mobile.Domain.Localization;
using Mobile.LocalizedStrings;
using Mobile.ViewModels.Base;
using Mobile.ViewModels.Commands;
using Mobile.ViewModels.PickerPage;
using Mobile.ViewModels.Services.Analytic;
using Mobile.ViewModels.Settings.Language;

namespace Mobile.ViewModels.Controls.SelectLanguageControl
{
    /// <summary>
    /// Shows the current app language on the sign-in screens; a tap opens a picker of the supported
    /// languages, and the picked one is applied as the user's choice.
    /// </summary>
    [Export(InstanceKind.PerDependency, typeof(ISelectLanguageControlViewModel))]
    public class SelectLanguageControlViewModel : ViewModel, ISelectLanguageControlViewModel
    {
        private static readonly ILogger _logger = LoggerFactory.GetClassLogger(nameof(SelectLanguageControlViewModel));

        private readonly ICurrentCultureService _currentCultureService;
        private readonly ILanguageRepository _languageRepository;
        // The picker is only needed once the user taps the control.
        private readonly Lazy<IPickerNavigationService> _pickerNavigationServiceLazy;
        /// <summary>
        /// Created per instance; its public token goes to the picker so that Dispose can end a pick
        /// that is still pending.
        /// </summary>
        private readonly IPrivateCancellationToken _privateCancellationToken;
        private readonly MobileRelayCommand _showSelectLanguageDialogCommand;

        public SelectLanguageControlViewModel(
            ICurrentCultureService currentCultureService,
            ILanguageRepository languageRepository,
            Lazy<IPickerNavigationService> pickerNavigationServiceLazy,
            IPrivateCancellationTokenFactory privateCancellationTokenFactory)
        {
            _currentCultureService = currentCultureService;
            _languageRepository = languageRepository;
            _pickerNavigationServiceLazy = pickerNavigationServiceLazy;
            _privateCancellationToken = privateCancellationTokenFactory.Create();

            _showSelectLanguageDialogCommand = new MobileRelayCommand(ShowSelectLanguageDialog, disableWhileExecuting: true);

            _currentCultureService.CurrentCultureChangedByUser += OnCurrentCultureChanged;
        }

        /// <summary>
        /// Falls back to the raw culture name when the repository has no language for it, for
        /// example a culture outside the supported list.
        /// </summary>
        public string SelectedLanguage =>
            _languageRepository.TryGetLanguageByCultureName(SelectedCultureName, out var language)
                ? language.DisplayName
                : SelectedCultureName;

        public string SelectedCultureName => _currentCultureService.GetCurrentCultureName();

        public IMobileCommand ShowSelectLanguageDialogCommand => _showSelectLanguageDialogCommand;

        private async void ShowSelectLanguageDialog()
        {
            // Captured before the await so the result is compared with the culture the list was
            // built from.
            var currentCultureName = SelectedCultureName;
            var languages = _languageRepository.SupportedLanguages
                .Select(l => (ILanguageViewModel)new LanguageViewModel(l.CultureName, l.DisplayName, l.CultureName == currentCultureName))
                .ToArray();
            // Null when no supported language matches the current culture.
            var preselected = languages.FirstOrDefault(l => l.IsSelected);

            try
            {
                var result = await _pickerNavigationServiceLazy.Value.PushFor(
                    () => MobileStrings.Language,
                    languages,
                    preselected,
                    _privateCancellationToken.PublicToken,
                    analyticScreenId: AnalyticScreen.SelectLanguageDialog);

                // A failed result, an empty pick or the same culture leaves everything unchanged,
                // so ApplyCulture runs only for a real change.
                if (result.IsSuccess && result.Value != null && result.Value.CultureName != currentCultureName)
                {
                    _currentCultureService.ApplyCulture(result.Value.CultureName);
                }
            }
            catch (OperationCanceledException)
            {
                // Reached when Dispose cancels the token while the picker is open. The exception
                // is logged and swallowed because an async void method has no caller to receive
                // it.
                _logger.Info("Language selection cancelled");
            }
        }

        /// <summary>
        /// Only culture changes made by the user arrive here, and both properties are derived from
        /// the current culture name.
        /// </summary>
        private void OnCurrentCultureChanged()
        {
            RaisePropertyChanged(nameof(SelectedCultureName));
            RaisePropertyChanged(nameof(SelectedLanguage));
        }

        public override void Dispose()
        {
            _currentCultureService.CurrentCultureChangedByUser -= OnCurrentCultureChanged;
            // Cancelling first ends any open picker before the command is disposed.
            _privateCancellationToken.Cancel();
            _showSelectLanguageDialogCommand.Dispose();
            base.Dispose();
        }
    }
}
