/*
 * Lists every rank of the current partner as a rank view model and flags the one whose Id matches
 * the partner's current rank. The list is rebuilt from scratch on each partner repository update
 * and stays empty while no partner is loaded.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Core.Container;
using Core.Tools.Collections;
using Mobile.ViewModels.Instrumentation.Collections;
using Mobile.Domain.Partner;
using Mobile.Domain.Repositories;

namespace Mobile.ViewModels.PartnerProgram.PartnerCenter.ReferTab;

[Export(typeof(IReferralRankCollectionViewModel))]
public class ReferralRankCollectionViewModel : IReferralRankCollectionViewModel
{
	private readonly IPartnerRepository _partnerRepository;
	private readonly FastObservableCollection<ITraderRankViewModel> _internalItemsCollection = new();
	private readonly Func<ITraderRank, bool, ITraderRankViewModel> _viewModelFactory;

	public ReferralRankCollectionViewModel(IPartnerRepository partnerRepository,
		Func<ITraderRank, bool, ITraderRankViewModel> viewModelFactory)
	{
		_partnerRepository = partnerRepository;
		_viewModelFactory = viewModelFactory;

		_partnerRepository.Updated += PartnerRepositoryOnUpdated;

		FillItems();

		Items = _internalItemsCollection.AsUIThreadCollection();
	}

	public UIThreadCollection<ITraderRankViewModel> Items { get; }

	private void PartnerRepositoryOnUpdated()
	{
		_internalItemsCollection.Clear();
		FillItems();
	}

	private void FillItems()
	{
		IPartner? partner = _partnerRepository.Partner;
		if (partner is not null)
		{
			// Example: ranks with Ids 1, 2 and 3 and a current rank of 2 give the flags false,
			// true, false. AddRange adds them in one batch.
			_internalItemsCollection.AddRange(partner.AllRanks.Select(rank =>
				_viewModelFactory(rank, rank.Id == partner.CurrentRank.Id)));
		}
	}

	public void Dispose()
	{
		_partnerRepository.Updated -= PartnerRepositoryOnUpdated;
		Items.Dispose();
	}
}
