/*
 * Pushes the What's New page at most once per value of IWhatsNewVersionProvider.Version. It waits
 * until USA residency confirmation is ready, a navigable view model is on top, and no
 * authentication, browser or dialog screen is on the back stack. The version is saved as shown
 * before the first-launch check, so a fresh install records it without ever displaying the page.
 * The service becomes ready once nothing remains to show. Its handlers are removed only by a
 * TryShow call made after the page was pushed and has left the back stack, or by Dispose.
 */
using Core.Container;
using Core.Tools.Application.Instrumentation.Log;
using Core.Tools.Threading;
using Mobile.Domain.Application.Configuration;
using Mobile.Domain.Application.Ready;
using Mobile.Domain.Persistence;
using Mobile.Infrastructure.Bootstrapper;
using Mobile.Infrastructure.Services.UsaResidency;
using Mobile.ViewModels.CId;
using Mobile.ViewModels.Browser.Internal;
using Mobile.ViewModels.Dialogs.Base;
using Mobile.ViewModels.Services.Navigation;
using Mobile.ViewModels.WhatsNew;
using System;

namespace Mobile.Infrastructure.Services.WhatsNew
{
    [Export(typeof(IWhatsNewService))]
    public sealed class WhatsNewService : ReadyStatusProviderBase, IWhatsNewService
    {
        private static readonly ILogger _logger = LoggerFactory.GetClassLogger("WhatsNewService");

        private readonly IApplicationStartupHandler _applicationStartupHandler;
        private readonly IBackStackInformationService _backStackInformationService;
        private readonly IFirstLaunchService _firstLaunchService;
        private readonly INavigationService _navigationService;
        private readonly IPersistenceService _persistenceService;
        private readonly ITopViewModelService _topViewModelService;
        private readonly IUsaResidentConfirmationService _usaResidentConfirmationService;
        /// <summary>
        /// The memento is loaded lazily, on first access inside TryShow.
        /// </summary>
        private readonly Lazy<WhatsNewMemento> _whatsNewMementoLazy;
        private readonly IWhatsNewVersionProvider _whatsNewVersionProvider;

        /// <summary>
        /// Set just before the page is pushed. The next TryShow call, made after the page has left
        /// the back stack, marks the service ready and detaches the handlers.
        /// </summary>
        private bool _didShow;

        public WhatsNewService(
            IBackStackInformationService backStackInformationService,
            IApplicationStartupHandler applicationStartupHandler,
            INavigationService navigationService,
            IUsaResidentConfirmationService usaResidentConfirmationService,
            ITopViewModelService topViewModelService,
            Lazy<WhatsNewMemento> whatsNewMementoLazy,
            IPersistenceService persistenceService,
            IWhatsNewVersionProvider whatsNewVersionProvider,
            IFirstLaunchService firstLaunchService)
            : base(ThreadKind.MainThread)
        {
            _navigationService = navigationService;
            _usaResidentConfirmationService = usaResidentConfirmationService;
            _topViewModelService = topViewModelService;
            _persistenceService = persistenceService;
            _whatsNewVersionProvider = whatsNewVersionProvider;
            _firstLaunchService = firstLaunchService;
            _whatsNewMementoLazy = whatsNewMementoLazy;
            _applicationStartupHandler = applicationStartupHandler;
            _backStackInformationService = backStackInformationService;

            _usaResidentConfirmationService.IsReadyChanged += TryShow;
            _applicationStartupHandler.NavigatesEverywhereExceptLoginScreen += TryShow;
            _navigationService.NavigationEnded += TryShow;

            TryShow();
        }

        /// <summary>
        /// Called from the constructor and on each of the three subscribed events. Each call
        /// re-checks all conditions, so it is safe to call repeatedly.
        /// </summary>
        private void TryShow()
        {
            // Does nothing while the page is still open, which also stops the _didShow branch from
            // firing before the user leaves the page.
            if (_backStackInformationService.ContainsAnyAssignableType(typeof(IWhatsNewViewModel)))
            {
                return;
            }

            if (_didShow)
            {
                IsReady = true;
                Unsubscribe();

                return;
            }

            // USA confirmation must finish first. Its IsReadyChanged event triggers a retry.
            if (!_usaResidentConfirmationService.IsReady)
            {
                return;
            }

            if (_topViewModelService.TypeOfNavigatableViewModel == null)
            {
                return;
            }

            // For example, with a stored 4 and a provider value of 4, the service becomes ready
            // without showing anything; a stored 3 goes on to show the page. This branch keeps the
            // handlers attached.
            if (_whatsNewMementoLazy.Value.IsShownForVersion >= _whatsNewVersionProvider.Version)
            {
                IsReady = true;

                return;
            }

            // Do not show What's new during authentication
            if (_backStackInformationService.ContainsAnyAssignableType(typeof(IAuthenticationViewModelBase))
                || _backStackInformationService.ContainsAnyAssignableType(typeof(IBrowserViewModel))
                || _backStackInformationService.ContainsAnyAssignableType(typeof(IDialogViewModel)))
            {
                return;
            }

            // Mark as shown before the check for First Launch
            // to ensure that we won't be showing What's New after the very first sign in
            _whatsNewMementoLazy.Value.IsShownForVersion = _whatsNewVersionProvider.Version;
            _persistenceService.SaveMementoByTypeAsync(typeof(WhatsNewMemento));

            // On a first launch the page is skipped, but the version is already saved, so the page
            // will not appear on later launches either.
            if (_firstLaunchService.IsFirstLaunch)
            {
                _logger.Info($"Skipped showing WhatsNew because it's the first launch.");
                IsReady = true;

                return;
            }

            _didShow = true;

            // The push raises navigation events, and after the page closes, the _didShow branch
            // finishes the work.
            _navigationService.Push(typeof(IWhatsNewViewModel));
        }

        private void Unsubscribe()
        {
            _usaResidentConfirmationService.IsReadyChanged -= TryShow;
            _applicationStartupHandler.NavigatesEverywhereExceptLoginScreen -= TryShow;
            _navigationService.NavigationEnded -= TryShow;
        }

        /// <summary>
        /// Detaches the same three handlers as Unsubscribe, which is harmless if they were already
        /// removed.
        /// </summary>
        public void Dispose()
        {
            Unsubscribe();
        }
    }
}
