/*
 * Referrals tab that enumerates referral view models and reports loading through a loading status
 * view model; it is disposable.
 */
using System;
using System.Collections.Generic;
using Mobile.ViewModels.Base.Tabs;
using Mobile.ViewModels.Controls.Progress;

namespace Mobile.ViewModels.PartnerProgram.PartnerCenter.Referrals
{
    public interface IReferralCollectionViewModel : ITabViewModel, IDisposable
    {
        ILoadingStatusViewModel LoadingStatusViewModel { get; }
        IEnumerable<IReferralViewModel> Referrals { get; }
    }
}
