/*
 * Builds the refer tab from four section view models and exposes them for binding. Each section is
 * made once, through its own factory, when the tab is constructed. The tab's title and analytic
 * screen id are fixed values. Disposing the tab disposes all four sections before the base tab, so
 * a section must not be handed to anything that outlives the tab.
 */
using System;
using Core.Container;
using Mobile.LocalizedStrings;
using Mobile.ViewModels.Base.Tabs;
using Mobile.ViewModels.Services.Analytic;

namespace Mobile.ViewModels.PartnerProgram.PartnerCenter.ReferTab;

/// <summary>
/// The refer tab of the partner center, also opened on its own from the menu. It owns its four
/// sections and disposes them with itself.
/// </summary>
[Export(InstanceKind.Transient, typeof(IReferTabViewModel), typeof(ReferTabViewModel))]
public sealed class ReferTabViewModel : TabViewModel, IReferTabViewModel
{
	public ReferTabViewModel(
		Func<IBecomePartnerViewModel> becomePartnerViewModelFactory,
		Func<IReferralShareLinkViewModel> referralShareLinkViewModelFactory,
		Func<IReferralRankCollectionViewModel> referralRankCollectionViewModelFactory,
		Func<IGroupVolumeViewModel> groupVolumeViewModelFactory)
	{
		// Each factory is called exactly once, so every tab instance gets its own separate
		// sections.
		BecomePartnerViewModel = becomePartnerViewModelFactory();
		ReferralShareLinkViewModel = referralShareLinkViewModelFactory();
		RankCollectionViewModel = referralRankCollectionViewModelFactory();
		GroupVolumeViewModel = groupVolumeViewModelFactory();
	}

	public IBecomePartnerViewModel BecomePartnerViewModel { get; }

	public IReferralShareLinkViewModel ReferralShareLinkViewModel { get; }

	public IReferralRankCollectionViewModel RankCollectionViewModel { get; }

	public IGroupVolumeViewModel GroupVolumeViewModel { get; }

	public override string Title => MobileStrings.PartnerInviteTabName;

	public override string AnalyticScreenId => AnalyticScreen.ReferTab;

	public override void Dispose()
	{
		BecomePartnerViewModel.Dispose();
		ReferralShareLinkViewModel.Dispose();
		RankCollectionViewModel.Dispose();
		GroupVolumeViewModel.Dispose();
		// Base disposal runs last, after all the sections the tab holds have been released.
		base.Dispose();
	}
}
