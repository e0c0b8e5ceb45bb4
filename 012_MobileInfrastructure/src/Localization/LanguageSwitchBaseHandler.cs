/*
 * Base for handlers that react to culture changes. It subscribes itself to the culture service's
 * change event on construction and unsubscribes in Dispose, leaving OnCurrentCultureChanged to
 * subclasses.
 */
using Mobile.Domain.Localization;
using Mobile.ViewModels.CId;
using Mobile.ViewModels.Services.Navigation;

namespace Mobile.Infrastructure.Localization
{
    public abstract class LanguageSwitchBaseHandler : ILanguageSwitchHandler, ICurrentCultureChangedListener
    {
        private readonly ICurrentCultureService _currentCultureService;
        private readonly ITopViewModelService _topViewModelService;

        protected LanguageSwitchBaseHandler(
            ICurrentCultureService currentCultureService,
            ITopViewModelService topViewModelService)
        {
            _currentCultureService = currentCultureService;
            _topViewModelService = topViewModelService;

            _currentCultureService.CurrentCultureChangedEvent.AddListener(this, true);
        }

        protected bool ShouldRestartApplication
        {
            get
            {
                // A restart is needed unless the top navigatable view model implements
                // IAuthenticationViewModelBase. A null type also counts as needing a restart.
                return _topViewModelService.TypeOfNavigatableViewModel == null ||
                       !typeof(IAuthenticationViewModelBase).IsAssignableFrom(_topViewModelService.TypeOfNavigatableViewModel);
            }
        }

        public abstract void OnCurrentCultureChanged();

        public void Dispose()
        {
            _currentCultureService.CurrentCultureChangedEvent.RemoveListener(this);
        }
    }
}
