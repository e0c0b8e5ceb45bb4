/*
 * Share button for the create-alert page's toolbar. Its command asks the content view model for
 * the alert to put in a deep link, turns that into a link and passes it to the share service. The
 * command can run only while the content has no errors. Nothing here watches those errors, so the
 * owner must call Refresh to re-evaluate the command.
 */
using Core.Binding.Core;
using Core.Container;
using Mobile.ViewModels.Base;
using Mobile.ViewModels.Base.TabToolbarItems;
using Mobile.ViewModels.Commands;
using Mobile.ViewModels.Services.Deeplink;
using Mobile.LocalizedStrings;
using Mobile.ViewModels.Services;

namespace Mobile.ViewModels.Apps.TradeApp.PriceAlerts.SetPriceAlert
{
    [Export(InstanceKind.PerDependency, typeof(IShareAlertToolbarItemViewModel))]
    public class ShareAlertToolbarItemViewModel : ViewModel, IShareAlertToolbarItemViewModel
    {
        private readonly ICreateNewAlertContentViewModel _createNewAlertContentViewModel;
        private readonly IPriceAlertDeepLinkCreator _priceAlertDeepLinkCreator;
        private readonly IShareLinkService _shareLinkService;

        public ShareAlertToolbarItemViewModel(
            ICreateNewAlertContentViewModel createNewAlertContentViewModel,
            IMobileRelayCommandFactory mobileRelayCommandFactory,
            IPriceAlertDeepLinkCreator priceAlertDeepLinkCreator,
            IShareLinkService shareLinkService)
        {
            _createNewAlertContentViewModel = createNewAlertContentViewModel;
            _priceAlertDeepLinkCreator = priceAlertDeepLinkCreator;
            _shareLinkService = shareLinkService;

            Command = mobileRelayCommandFactory.Create(ExecuteShare, () => !_createNewAlertContentViewModel.HasErrors, true);
        }

        #region Implementation of IToolbarItemViewModel

        public TabToolbarItemKind Kind => TabToolbarItemKind.Share;
        public bool IsVisible => true;
        public IMobileCommand Command { get; }
        public string Title => MobileStrings.Share;

        #endregion

        /// <summary>
        /// Called from the page's OnErrorsChanged, so the enabled state follows validation.
        /// </summary>
        public void Refresh()
        {
            Command?.RaiseCanExecuteChanged();
        }

        private void ExecuteShare()
        {
            // The alert is read at execution time, so the link reflects the form's current values.
            var priceAlertForDeepLink = _createNewAlertContentViewModel.GetPriceAlertForDeepLink();
            _shareLinkService.Share(_priceAlertDeepLinkCreator.Create(priceAlertForDeepLink));
        }
        
        #region Overrides of ViewModel

        /// <summary>
        /// Disposes only the command made here; the content view model is disposed by the page.
        /// </summary>
        public override void Dispose()
        {
            Command.Dispose();
            base.Dispose();
        }

        #endregion
    }
}
