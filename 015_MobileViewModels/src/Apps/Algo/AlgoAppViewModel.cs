/*
 * Drives the single, reused Algo app screen. It reacts to URL changes from its URL view model,
 * handles back presses, and can redirect to the manage-plugins screen. Each URL change is parsed
 * for query keys. A title key sets the page title and hides menus, which in turn disables help. A
 * search key adds the search toolbar item. Each initialization may carry an algorithm id. If that
 * plugin already exists, navigation goes straight to manage plugins. Otherwise the URL view model
 * loads it, and the plugin repository is watched until the plugin appears. Back presses fall
 * through to the web view, then to resetting an algorithm URL, then to another app.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using System.Web;
using Core.Binding.Core;
using Core.Binding.Interaction;
using Core.Container;
using Core.Tools.Application.Instrumentation.Log;
using Core.Tools.Cancellation;
using Core.Tools.Extensions;
using Core.Tools.Threading.Dispatcher;
using Core.Tools.Threading.SafeFields;
using Mobile.Domain.Application.Themes;
using Mobile.Domain.Plugin;
using Mobile.Domain.Services.App;
using Mobile.LocalizedStrings;
using Mobile.ViewModels.Base;
using Mobile.ViewModels.Base.TabToolbarItems;
using Mobile.ViewModels.Commands;
using Mobile.ViewModels.Services.Browser;
using Mobile.ViewModels.Services.Navigation;
using Mobile.ViewModels.Validation;

namespace Mobile.ViewModels.Apps.Algo
{
    [Export(InstanceKind.SingleInstance, ExportedTypes = new []{typeof(IAlgoAppViewModel), typeof(AlgoAppViewModel)})]
    public sealed class AlgoAppViewModel : PageViewModel<AlgoAppViewModelParameters>, IAlgoAppViewModel, IScreenWithToolbar, INotifyToolbarItemsChanged
    {
        // The placeholder receives the theme name chosen in OnHelpCommandExecute.
        private const string HelpUrl = "https://help.example/algo/mobile/?theme={0}"; 
        private static readonly ILogger _logger = LoggerFactory.GetClassLogger(nameof(AlgoAppViewModel));
        
        private readonly IBrowserService _browserService;
        private readonly IThreadSafeField<bool> _canGoBack;
        private readonly IThreadSafeField<bool> _hideMenus;
        private readonly ICalculatedField<bool> _isHelpEnable;
        private readonly IMultiAppNavigationService _multiAppNavigationService;
        private readonly INavigationService _navigationService;
        private readonly IPluginRepository _pluginRepository;
        private readonly IAlgoAppSearchToolbarItemViewModel _searchToolbarItem;
        private readonly IThemeProvider _themeProvider;
        private readonly IThreadSafeField<string> _title;
        private readonly IThreadSafeField<IReadOnlyCollection<IToolbarItemViewModel>> _toolbarItems;
        // Non-null only while waiting for an algorithm from the current initialization to appear
        // in the plugin repository, and always paired with an OnPluginsChanged subscription.
        private long? _algoIdToLookForInPluginRepo;
        // Kept across initializations, because a later initialization without a value does not
        // clear it.
        private AppKind? _appForBackNavigation;

        public AlgoAppViewModel(IMainThreadDispatcher mainThreadDispatcher,
            IPrivateCancellationTokenFactory privateCancellationTokenFactory,
            IThemeProvider themeProvider,
            IMultiAppNavigationService multiAppNavigationService,
            Func<IAlgoAppViewModel, IAlgoAppSearchToolbarItemViewModel> algoAppSearchToolbarItemViewModelFactory,
            Func<IAlgoAppUrlViewModel> algoAppUrlViewModelFactory,
            IValidationAdapterFactory validationAdapterFactory,
            IMobileRelayCommandFactory relayCommandFactory,
            IBrowserService browserService,
            Func<IViewInteraction> viewInteractionFactory,
            IPluginRepository pluginRepository,
            INavigationService navigationService) : base(mainThreadDispatcher, privateCancellationTokenFactory, validationAdapterFactory)
        {
            _themeProvider = themeProvider;
            _multiAppNavigationService = multiAppNavigationService;
            _browserService = browserService;
            _pluginRepository = pluginRepository;
            _navigationService = navigationService;
            HelpCommand = relayCommandFactory.Create(OnHelpCommandExecute, () => IsHelpEnable);

            _title = ThreadSafeFields.CreateMutable(this, "cTrader Algo");
            // The callback uses a null-conditional refresh because _isHelpEnable is assigned after
            // this field is created. Every change to HideMenus re-evaluates IsHelpEnable and
            // raises HideMenusChanged.
            _hideMenus = ThreadSafeFields.CreateMutable(this, false, () =>
            {
                HideMenusChanged.Raise();
                _isHelpEnable?.Refresh();
            });
            // Help is enabled exactly when menus are shown. When the calculated value changes, the
            // help command's can-execute state is re-raised. HelpCommand is created above so that
            // it exists before this callback can run.
            _isHelpEnable = CalculatedFields.CreateCalculatedField(
                this, nameof(IsHelpEnable), () => !HideMenus,
                () => HelpCommand.RaiseCanExecuteChanged());

            // The search item is created once, with this view model passed in, and reused for
            // every URL that asks for it.
            _searchToolbarItem = algoAppSearchToolbarItemViewModelFactory.Invoke(this);

            _toolbarItems = ThreadSafeFields.CreateMutable<IReadOnlyCollection<IToolbarItemViewModel>>(
                this, Array.Empty<IToolbarItemViewModel>(), () => ToolbarItemsChanged.Raise());

            _canGoBack = ThreadSafeFields.CreateMutable(this, false);

            GoBackViewInteraction = viewInteractionFactory.Invoke();
            ResetAllWebViewHistoryViewInteraction = viewInteractionFactory.Invoke();

            UrlViewModel = algoAppUrlViewModelFactory.Invoke();
            UrlViewModel.CurrentUrlChanged += OnCurrentUrlChanged;
            UrlViewModel.HistoryResetRequested += OnHistoryResetRequested;
        }

        // The instance is a single shared one, so it accepts repeated InitializeAsync calls with
        // new parameters.
        public override bool IsSecondInitializationAllowed => true;
        public bool CanGoBack
        {
            get => _canGoBack.Get();
            set => _canGoBack.Set(value, nameof(CanGoBack));
        }

        public IViewInteraction GoBackViewInteraction { get; }
        public override string Title => _title.Get();

        public override string AnalyticScreenId => "AlgoApp";

        public bool HideMenus
        {
            get => _hideMenus.Get();
            private set => _hideMenus.Set(value, nameof(HideMenus));
        }

        public bool IsHelpEnable => _isHelpEnable.Value;
        public IMobileCommand HelpCommand { get; }
        public event Action HideMenusChanged;

        public void HandleBackPressed()
        {
            // When the page can go back, this method does nothing further.
            if (CanGoBack)
            {
                return;
            }
            
            if (HandleAlgoOpenedWithAlgorithmId())
            {
                return;
            }

            // If no app was ever given for back navigation, GetValueOrDefault passes the enum's
            // zero value.
            _multiAppNavigationService.NavigateTo(_appForBackNavigation.GetValueOrDefault());
        }

        public IViewInteraction ResetAllWebViewHistoryViewInteraction { get; }
        public IReadOnlyCollection<IToolbarItemViewModel> ToolbarItems
        {
            get => _toolbarItems.Get();
            private set => _toolbarItems.Set(value, nameof(ToolbarItems));
        }
        
        public IAlgoAppUrlViewModel UrlViewModel { get; }
        public event Action ToolbarItemsChanged;

        private bool HandleAlgoOpenedWithAlgorithmId()
        {
            // Consumes the back press only when an algorithm URL is shown with menus hidden. It
            // then returns to the base URL instead of leaving the app.
            if (!CanGoBack && UrlViewModel.IsUrlWithAlgorithmSet && HideMenus)
            {
                UrlViewModel.SetBaseUrl();
                return true;
            }

            return false;
        }

        private void OnHelpCommandExecute()
        {
            if (!IsHelpEnable)
            {
                return;
            }

            // The Slate theme selects the slate variant of the help page, and every other theme
            // selects the light one.
            var helpUrl = string.Format(HelpUrl,
                _themeProvider.MainThreadTheme == Theme.Slate ? "slate" : "light");

            _browserService.OpenBrowser(helpUrl, MobileStrings.cTraderAlgoHelp, null);
        }

        private void SetTitle(string title)
        {
            _title.Set(title, nameof(Title));
        }

        private void OnCurrentUrlChanged(string url)
        {
            // Only the part after the first question mark is parsed, and a URL without one yields
            // no keys. Example: a URL ending in ?title=Foo&search=1 sets the title to Foo, hides
            // menus and adds the search item.
            var queryIndex = url.IndexOf('?');
            var queryParams = HttpUtility.ParseQueryString(queryIndex == -1 ? string.Empty : url.Substring(queryIndex + 1));
            
            var toolbarItems = new List<IToolbarItemViewModel>();
            // Key matching is exact-case, because LINQ Contains on AllKeys uses default string
            // equality.
            if (queryParams.AllKeys.Contains("title"))
            {
                SetTitle(queryParams["title"]);
                HideMenus = true;
            }
            else
            {
                // Without a title key, the default title comes back and menus are shown again, so
                // a title set by an earlier URL does not persist.
                SetTitle("cTrader Algo");
                HideMenus = false;
            }

            if (queryParams.AllKeys.Contains("search"))
            {
                toolbarItems.Add(_searchToolbarItem);
            }

            // A fresh list is assigned on every URL change, so ToolbarItemsChanged can fire even
            // when the items match.
            ToolbarItems = toolbarItems;
        }
        
        private void OnHistoryResetRequested()
        {
            ResetAllWebViewHistoryViewInteraction.Request();
        }
        
        protected override async Task InitializeAsync(AlgoAppViewModelParameters parameters, IPublicCancellationToken cancellationToken)
        {
            await base.InitializeAsync(parameters, cancellationToken);
            // The switcher and AlgoApp.Create() open the app with no parameters: its base page.
            parameters ??= new AlgoAppViewModelParameters();

            // A missing value leaves the app from an earlier initialization in place.
            if (parameters.AppForBackNavigation.HasValue)
            {
                _appForBackNavigation = parameters.AppForBackNavigation.Value;    
            }
            // The pending id is cleared and the handler detached on every initialization. This
            // keeps repeated initializations of the singleton from stacking OnPluginsChanged
            // subscriptions or acting on an old id.
            _algoIdToLookForInPluginRepo = null;
            _pluginRepository.Plugins.Changed -= OnPluginsChanged;
            if (parameters.AlgorithmId.HasValue)
            {
                _logger.Info($"Initializing with algorithm id: {parameters.AlgorithmId}");
                // In this branch the URL view model is not initialized, and the method returns
                // after changing the back stack.
                if (IsExistingWebviewPlugin(parameters.AlgorithmId.Value))
                {
                    _logger.Info($"Plugin with id {parameters.AlgorithmId} already exists, go to Manage Plugins screen");
                    GoToManagePlugins();
                    return;
                }
                
                // The repository is watched before the URL loads, so a plugin added as a result of
                // this page is caught by OnPluginsChanged.
                _algoIdToLookForInPluginRepo = parameters.AlgorithmId;
                _pluginRepository.Plugins.Changed += OnPluginsChanged;
                await UrlViewModel.InitializeAsync(_algoIdToLookForInPluginRepo.Value, cancellationToken);
            }
        }
        
        private void OnPluginsChanged()
        {
            if (!_algoIdToLookForInPluginRepo.HasValue)
            {
                return;
            }
            
            // Repository changes that do not include the awaited plugin leave the subscription in
            // place.
            if (!IsExistingWebviewPlugin(_algoIdToLookForInPluginRepo.Value))
            {
                return;
            }
            
            _logger.Info($"Plugin with id {_algoIdToLookForInPluginRepo.Value} has been added to the repository, go to Manage Plugins screen");
            // Unsubscribing and clearing the id before navigating ensures the redirect happens
            // once per initialization.
            _pluginRepository.Plugins.Changed -= OnPluginsChanged;
            _algoIdToLookForInPluginRepo = null;
            GoToManagePlugins();
        }

        private bool IsExistingWebviewPlugin(long algorithmId)
        {
            return _pluginRepository.Plugins.Any((plugin) => plugin.Id == algorithmId);
        }

        private void GoToManagePlugins()
        {
            // The back stack is replaced with a trade app page followed by the manage-plugins
            // page, so navigation leaves this app entirely.
            var backStackConfiguration = new BackStackConfiguration([
                new BackStackConfigurationItem(typeof(Apps.TradeApp.TradeTabs.TradeAppViewModel),
                    new Apps.TradeApp.TradeTabs.TradeAppViewModelParameters()),
                new BackStackConfigurationItem(typeof(Plugins.ManagePlugins.IManagePluginsViewModel), null)
            ]);
            _navigationService.SetBackStack(backStackConfiguration);
        }

        public override void Dispose()
        {
            _logger.DevError("Shouldn't be disposed since it's a singleton");
            base.Dispose();
            // The URL handlers are detached after base.Dispose, followed by the fields, the search
            // item and the help command this instance created.
            UrlViewModel.CurrentUrlChanged -= OnCurrentUrlChanged;
            UrlViewModel.HistoryResetRequested -= OnHistoryResetRequested;
            _title.Dispose();
            _hideMenus.Dispose();
            _searchToolbarItem.Dispose();
            _toolbarItems.Dispose();
            HelpCommand.Dispose();
            _canGoBack.Dispose();
        }
    }

    /// <summary>
    /// Initialization input for the Algo app. Both values are optional: AlgorithmId selects an
    /// algorithm to open or redirect on, and AppForBackNavigation sets where back presses lead.
    /// </summary>
    public class AlgoAppViewModelParameters
    {
        public AlgoAppViewModelParameters() { }
        public AlgoAppViewModelParameters(long? algorithmId) { AlgorithmId = algorithmId; }
        public AlgoAppViewModelParameters(long? algorithmId, AppKind? appForBackNavigation)
        {
            AlgorithmId = algorithmId;
            AppForBackNavigation = appForBackNavigation;
        }
        public long? AlgorithmId { get; set; }
        public AppKind? AppForBackNavigation { get; set; }
    }
}
