using System;
using Core.Container;
using Mobile.Domain.Localization;
using Mobile.ViewModels.ValueSources;

namespace Mobile.ViewModels.Apps.TradeApp.PriceAlerts
{
    /// <summary>
    /// The price alerts tab of the trade app: the list of every alert of the account, with the
    /// alert count as its badge.
    /// </summary>
    [Export(InstanceKind.InstancePerDependency, typeof(IPriceAlertsTabViewModel))]
    public sealed class PriceAlertsTabViewModel : PriceAlertsTabViewModelBase
    {
        public PriceAlertsTabViewModel(IPriceAlertListViewModelFactory priceAlertListViewModelFactory,
            Func<ICurrentAccountIsSharedWithMeValueSource> currentAccountIsSharedWithMeValueSourceFactory,
            ICurrentCultureService currentCultureService)
            : base(priceAlertListViewModelFactory, currentAccountIsSharedWithMeValueSourceFactory, currentCultureService)
        {
        }
    }
}
