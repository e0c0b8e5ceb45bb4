using System;
using System.Collections.Generic;
using Core.Container;
using Core.Tools.Cancellation;
using Core.Tools.Threading.Dispatcher;
using Mobile.Domain.Application.Themes;
using Mobile.Domain.Localization;
using Mobile.LocalizedStrings;
using Mobile.ViewModels.Apps.Invite.InvitedTraders;
using Mobile.ViewModels.Apps.Invite.Settings;
using Mobile.ViewModels.Base.Tabs;
using Mobile.ViewModels.Commands.Navigation;
using Mobile.ViewModels.FluidOnBoardingRibbon;
using Mobile.ViewModels.Services.Analytic;
using Mobile.ViewModels.Services.Browser;
using Mobile.ViewModels.Validation;

namespace Mobile.ViewModels.Apps.Invite.InviteTabs
{
    /// <summary>
    /// The invite app. Its tabs are web pages; the help button opens the help page of the selected
    /// tab in the theme of the app, and is shown only while that tab has one.
    /// </summary>
    [Export(InstanceKind.SingleInstance, typeof(InviteAppViewModel), typeof(IInviteAppViewModel))]
    public class InviteAppViewModel : TabbedPageViewModel<InviteAppViewModelParameters, InviteTabs>, IInviteAppViewModel
    {
        private static readonly Dictionary<InviteTabs, Type> _tabKindToViewModelType = new()
        {
            [InviteTabs.InvitedTraders] = typeof(IInvitedTradersTabViewModel),
        };

        private readonly IBrowserService _browserService;
        private readonly IThemeProvider _themeProvider;
        private readonly IInvitedTradersTabViewModel _invitedTradersTabViewModel;

        public InviteAppViewModel(
            Func<IInvitedTradersTabViewModel> invitedTradersTabViewModelFactory,
            Func<ISettingsTabViewModel> settingsTabViewModelFactory,
            INavigationCommandFactory navigationCommandFactory,
            IBrowserService browserService,
            IThemeProvider themeProvider,
            IMainThreadDispatcher mainThreadDispatcher,
            IPrivateCancellationTokenFactory privateCancellationTokenFactory,
            Func<IFluidOnBoardingRibbonViewModel> fluidOnBoardingRibbonViewModelFactory,
            IScreenAnalyticService screenAnalyticService,
            ICurrentCultureService currentCultureService,
            IValidationAdapterFactory validationAdapterFactory)
            : base(
                mainThreadDispatcher,
                privateCancellationTokenFactory,
                fluidOnBoardingRibbonViewModelFactory,
                screenAnalyticService,
                currentCultureService,
                validationAdapterFactory)
        {
            _browserService = browserService;
            _themeProvider = themeProvider;
            ShowHelpCommand = navigationCommandFactory.Create(ShowHelp, () => IsHelpButtonVisible);

            // The settings tab is one instance for the whole app, so only the invited traders tab is
            // owned (and disposed) here. Both tab view models are tab view models of the web tab views.
            _invitedTradersTabViewModel = invitedTradersTabViewModelFactory();
            AddTabs((ITabViewModel)_invitedTradersTabViewModel, settingsTabViewModelFactory());
        }

        public INavigationCommand ShowHelpCommand { get; }

        public bool IsHelpButtonVisible => !string.IsNullOrEmpty(SelectedTabHelpUrl);

        /// <summary>
        /// Navigating to the invite app again only selects the requested tab.
        /// </summary>
        public override bool IsSecondInitializationAllowed => true;

        public override string Title => MobileStrings.InviteAppName;

        protected override Dictionary<InviteTabs, Type> TabKindToViewModelTypeDictionary => _tabKindToViewModelType;

        private string SelectedTabHelpUrl =>
            SelectedTabViewModel switch
            {
                IInvitedTradersTabViewModel invitedTraders => invitedTraders.HelpUrl,
                ISettingsTabViewModel settings => settings.HelpUrl,
                _ => null
            };

        protected override void OnSelectedTabViewModelChanged()
        {
            base.OnSelectedTabViewModelChanged();
            RaisePropertyChanged(nameof(IsHelpButtonVisible));
            ShowHelpCommand?.RaiseCanExecuteChanged();
        }

        private void ShowHelp()
        {
            var helpUrl = SelectedTabHelpUrl;
            if (string.IsNullOrEmpty(helpUrl))
            {
                return;
            }

            // The help pages take the theme in their {0} placeholder.
            _browserService.OpenBrowser(string.Format(helpUrl, _themeProvider.MainThreadTheme.ToUrlParameterString()), Title);
        }

        public override void Dispose()
        {
            base.Dispose();
            _invitedTradersTabViewModel.Dispose();
        }
    }
}
