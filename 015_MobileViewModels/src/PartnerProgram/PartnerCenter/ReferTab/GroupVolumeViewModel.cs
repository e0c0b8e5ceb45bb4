/*
 * Shows four volume rows built from the group calculation service, labelled your, direct
 * referrals, second-level referrals and total. Each time the service raises Updated, the rows are
 * cleared and rebuilt with fresh values. The list reaches the view through a UI-thread wrapper
 * over the inner collection.
 */
using System;
using System.Collections.ObjectModel;
using Core.Container;
using Mobile.ViewModels.Instrumentation.Collections;
using Mobile.ViewModels.Base;
using mStrings = Mobile.LocalizedStrings.MobileStrings;

namespace Mobile.ViewModels.PartnerProgram.PartnerCenter.ReferTab;

[Export(typeof(IGroupVolumeViewModel))]
public class GroupVolumeViewModel : ViewModel, IGroupVolumeViewModel
{
	private readonly ObservableCollection<IReferralVolumeViewModel> _itemsInnerCollection = new();
	private readonly IPartnerGroupCalculationService _partnerGroupCalculationService;
	private readonly Func<string, decimal, IReferralVolumeViewModel> _referralViewModelFactory;

	public GroupVolumeViewModel(IPartnerGroupCalculationService partnerGroupCalculationService,
		Func<string, decimal, IReferralVolumeViewModel> referralViewModelFactory)
	{
		_partnerGroupCalculationService = partnerGroupCalculationService;
		_referralViewModelFactory = referralViewModelFactory;

		_partnerGroupCalculationService.Updated += VolumeUpdated;
		// Rows are filled before the wrapper is created, so Items starts with all four.
		AddVolumesToItems();
		Items = _itemsInnerCollection.AsUIThreadCollection();
	}

	public UIThreadCollection<IReferralVolumeViewModel> Items { get; }

	private void AddVolumesToItems()
	{
		// The order of these four adds fixes the row order, with the total last.
		_itemsInnerCollection.Add(_referralViewModelFactory(mStrings.ReferTab_Your, _partnerGroupCalculationService.ClientVolume));
		_itemsInnerCollection.Add(_referralViewModelFactory(mStrings.ReferTab_DirectReferrals,
			_partnerGroupCalculationService.PartnerVolume));
		_itemsInnerCollection.Add(_referralViewModelFactory(mStrings.ReferTab_SecondLevelReferrals,
			_partnerGroupCalculationService.SubPartnerVolume));
		_itemsInnerCollection.Add(_referralViewModelFactory(mStrings.Total,
			_partnerGroupCalculationService.TotalGroupVolume));
	}

	private void VolumeUpdated()
	{
		// Clearing before refilling keeps exactly four rows. Because the rows are rebuilt rather
		// than updated, every row view model is replaced on each update.
		_itemsInnerCollection.Clear();
		AddVolumesToItems();
	}

	public override void Dispose()
	{
		// Unhooks from the service before disposing the wrapper.
		_partnerGroupCalculationService.Updated -= VolumeUpdated;
		Items.Dispose();

		base.Dispose();
	}
}
