/*
 * History tab of the partner center, which holds deal rows in a UIThreadCollection and provides a
 * loading status view model and the header for the execution time column. It tracks whether it is
 * the active tab and must be disposed by its owner.
 */
using System;
using Mobile.ViewModels.Base.Tabs;
using Mobile.ViewModels.Controls.Progress;
using Mobile.ViewModels.Instrumentation.Collections;

namespace Mobile.ViewModels.PartnerProgram.PartnerCenter.History
{
    public interface IPartnerHistoryTabViewModel : ITabViewModelWithActiveState, IDisposable
    {
        string DealExecutionTimeColumnHeader { get; }
        ILoadingStatusViewModel LoadingStatusViewModel { get; }

        UIThreadCollection<IPartnerDealViewModel> Deals { get; }
    }
}
