/*
 * Refer tab built from four child view models: becoming a partner, the share link, the rank list
 * and group volume. It is also a tab, a navigatable view model and disposable, so it must be
 * disposed when no longer used.
 */
using System;
using Mobile.ViewModels.Base;
using Mobile.ViewModels.Base.Tabs;

namespace Mobile.ViewModels.PartnerProgram.PartnerCenter.ReferTab
{
    public interface IReferTabViewModel : ITabViewModel, IDisposable, INavigatableViewModel
    {
        public IBecomePartnerViewModel BecomePartnerViewModel { get; }
        public IReferralShareLinkViewModel ReferralShareLinkViewModel { get; }
        public IReferralRankCollectionViewModel RankCollectionViewModel { get; }
        public IGroupVolumeViewModel GroupVolumeViewModel { get; }
    }
}
