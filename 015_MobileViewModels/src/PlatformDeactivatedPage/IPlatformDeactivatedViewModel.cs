/*
 * Describes the platform-deactivated page: the broker name and contact information, with the
 * action bar hidden and an analytics id.
 */
using Core.GuiSettings.Model;
using Mobile.ViewModels.Base;
using Mobile.ViewModels.Controls.ActionBar;
using Mobile.ViewModels.Services.Analytic;

namespace Mobile.ViewModels.PlatformDeactivatedPage
{
    public interface IPlatformDeactivatedViewModel: INavigatableViewModel, IHidesActionBar, IAnalyticIdProvider
    {
        string BrokerName { get; }
        ContactInformation ContactInformation { get; }
    }
}
