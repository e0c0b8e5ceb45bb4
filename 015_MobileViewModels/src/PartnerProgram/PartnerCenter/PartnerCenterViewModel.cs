/*
 * Hosts the partner center as a tabbed page. Construction starts transaction loading, builds the
 * tab set from a tabs provider made by a factory, and pairs each tab kind with a view-model
 * interface type through the fixed map below. The view model keeps both refresh services and the
 * tabs provider, and disposes all three along with itself.
 */
using System;
using System.Collections.Generic;
using Core.Container;
using Core.Tools.Cancellation;
using Core.Tools.NotifyPropertyChanged;
using Core.Tools.Threading.Dispatcher;
using Mobile.Domain.Transactions;
using Mobile.Domain.Localization;
using Mobile.ViewModels.Base.Tabs;
using Mobile.ViewModels.FluidOnBoardingRibbon;
using Mobile.ViewModels.Services.Analytic;
using Mobile.ViewModels.Validation;
using mStrings = Mobile.LocalizedStrings.MobileStrings;

namespace Mobile.ViewModels.PartnerProgram.PartnerCenter;

[Export(typeof(PartnerCenterViewModel))]
public class PartnerCenterViewModel : TabbedPageViewModel<PartnerCenterTabsKind>, IPartnerCenterViewModel
{
	private readonly IIntroducedTradersRefreshService _introducedTradersRefreshService;
	private readonly IPartnerCenterTabsProvider _partnerCenterTabsProvider;
	private readonly IPartnerRepositoryRefreshService _partnerRepositoryRefreshService;

	public PartnerCenterViewModel(
		Func<IPartnerCenterTabsProvider> shareTabsProviderFactory,
		IMainThreadDispatcher mainThreadDispatcher,
		IPrivateCancellationTokenFactory privateCancellationTokenFactory,
		IIntroducedTradersRefreshService introducedTradersRefreshService,
		IPartnerRepositoryRefreshService partnerRepositoryRefreshService,
		ILazyTransactionRepository transactionRepository,
		Func<IFluidOnBoardingRibbonViewModel> fluidOnBoardingRibbonViewModelFactory,
		IScreenAnalyticService screenAnalyticService,
		ICurrentCultureService currentCultureService,
		IValidationAdapterFactory validationAdapterFactory)
		: base(mainThreadDispatcher, privateCancellationTokenFactory, fluidOnBoardingRibbonViewModelFactory,
				screenAnalyticService, currentCultureService, validationAdapterFactory)
	{
		_introducedTradersRefreshService = introducedTradersRefreshService;
		_partnerRepositoryRefreshService = partnerRepositoryRefreshService;

		// Transaction loading is requested here, before any tab exists, so the data is already
		// loading when the tabs are built.
		transactionRepository.LoadTransactionsIfNeeded();

		// The provider is created through the factory and kept in a field because Dispose releases
		// it. Its Tabs are added right away.
		_partnerCenterTabsProvider = shareTabsProviderFactory();

		AddTabs(_partnerCenterTabsProvider.Tabs);
	}

	public override string Title => mStrings.PartnerCenter;

	/// <summary>
	/// Pairs each of the four tab kinds with the interface type of the view model for that tab. A
	/// kind missing from this map has no type to look up.
	/// </summary>
	protected override Dictionary<PartnerCenterTabsKind, Type> TabKindToViewModelTypeDictionary { get; } = new()
	{
		{ PartnerCenterTabsKind.Refer, typeof(ReferTab.IReferTabViewModel) },
		{
			PartnerCenterTabsKind.Referrals,
			typeof(Referrals.IReferralCollectionViewModel)
		},
		{
			PartnerCenterTabsKind.History,
			typeof(History.IPartnerHistoryTabViewModel)
		},
		{
			PartnerCenterTabsKind.Transactions,
			typeof(Transactions.IPartnerTransactionCollectionViewModel)
		}
	};

	/// <summary>
	/// Releases the two injected refresh services and the tabs provider before the base class, so
	/// partner refreshes stop before the page itself is torn down.
	/// </summary>
	public override void Dispose()
	{
		_partnerRepositoryRefreshService.Dispose();
		_introducedTradersRefreshService.Dispose();
		_partnerCenterTabsProvider.Dispose();

		base.Dispose();
	}
}
