/*
 * Backs one bottom menu button for a fixed app. Its selected state follows the current app
 * service: it is computed once in the constructor and again on every Changed event, and the
 * handler is removed in Dispose. The async command navigates to the app through the multi-app
 * navigation service. Protected members give subclasses the menu context, account info, analytics
 * and a badge they can set.
 */
using Core.Binding.Core;
using Core.Container;
using Core.Tools.Cancellation;
using Mobile.Domain.Account;
using Mobile.Domain.Analytic;
using Mobile.Domain.Services.App;
using Mobile.Domain.Services.Apps;
using Mobile.ViewModels.Base;
using Mobile.ViewModels.Commands.Async.Factories;
using Mobile.ViewModels.Services.Navigation;

namespace Mobile.ViewModels.Apps.BottomMenu
{
    /// <summary>
    /// Bottom menu button of one app: its command switches to that app, and it is selected while
    /// that app is the current one. The caption is the app's name unless a subclass overrides it.
    /// </summary>
    [Export(InstanceKind.Transient, typeof(IBottomMenuAppItemViewModel))]
    public class BottomMenuAppItemViewModel : ViewModel, IBottomMenuAppItemViewModel
    {
        private readonly ICurrentAppService _currentAppService;
        private readonly IMultiAppNavigationService _multiAppNavigationService;
        /// <summary>
        /// Set only through the protected setter; it stays null until a subclass sets it.
        /// </summary>
        private string _badgeValue;
        private bool _isSelected;

        public BottomMenuAppItemViewModel(
            AppKind appKind,
            IBottomMenuContext bottomMenuContext,
            ICurrentAppService currentAppService,
            IAsyncMobileRelayCommandFactory asyncMobileRelayCommandFactory,
            IMultiAppNavigationService multiAppNavigationService,
            IAccountCalculatedInfoProvider accountCalculatedInfoProvider,
            IAnalyticService analyticService)
        {
            AppKind = appKind;
            BottomMenuContext = bottomMenuContext;
            AccountCalculatedInfoProvider = accountCalculatedInfoProvider;
            AnalyticService = analyticService;
            _currentAppService = currentAppService;
            _multiAppNavigationService = multiAppNavigationService;

            Command = asyncMobileRelayCommandFactory.Create(NavigateToApp);

            _currentAppService.Changed += UpdateIsSelected;
            // Without this call the button would stay unselected until the first Changed event,
            // even when its app is already the current one.
            UpdateIsSelected();
        }

        protected IBottomMenuContext BottomMenuContext { get; }

        protected IAccountCalculatedInfoProvider AccountCalculatedInfoProvider { get; }

        protected IAnalyticService AnalyticService { get; }

        public AppKind AppKind { get; }

        public virtual string Caption => AppKind.ToAppName();

        public IMobileCommand Command { get; }

        public bool IsSelected
        {
            get => _isSelected;
            private set => SetProperty(ref _isSelected, value);
        }

        public string BadgeValue
        {
            get => _badgeValue;
            protected set => SetProperty(ref _badgeValue, value);
        }

        private void UpdateIsSelected()
        {
            // Example: with Chat selected, the chat button's IsSelected is true and every other
            // button's is false, because each button compares its own AppKind.
            IsSelected = _currentAppService.SelectedApp == AppKind;
        }

        /// <summary>
        /// Tapping the button of the current app does nothing.
        /// </summary>
        private async Task NavigateToApp()
        {
            if (_currentAppService.SelectedApp == AppKind)
                return;

            // Passes null as the second argument and PublicCancellationToken.None, so this
            // navigation cannot be canceled from here.
            await _multiAppNavigationService.NavigateTo(AppKind, null, PublicCancellationToken.None);
        }

        public override void Dispose()
        {
            // Removed first, so a Changed event during teardown cannot set IsSelected on a
            // disposed object.
            _currentAppService.Changed -= UpdateIsSelected;
            Command.Dispose();
            base.Dispose();
        }
    }
}
