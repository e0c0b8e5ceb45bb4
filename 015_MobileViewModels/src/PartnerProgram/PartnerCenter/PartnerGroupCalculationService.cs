/*
 * Computes a partner's group volumes. The partner's own current-month volume is cached and
 * refreshed whenever the partner repository or the introduced-traders list changes. Client and
 * sub-partner volumes are summed anew from the traders list on every read. Each change raises
 * Updated, so listeners re-read all figures.
 */
using System.Collections.Generic;
using System.Linq;
using Core.Container;
using Core.Tools.Extensions;
using Mobile.Domain.Partner;
using Mobile.Domain.Repositories;

namespace Mobile.ViewModels.PartnerProgram.PartnerCenter;

[Export(typeof(IPartnerGroupCalculationService), InstanceKind.SignelTone)]
public class PartnerGroupCalculationService : IPartnerGroupCalculationService
{
	private readonly IIntroducedTradersRepository _introducedTradersRepository;
	private readonly IPartnerRepository _partnerRepository;

	public PartnerGroupCalculationService(
		IIntroducedTradersRepository introducedTradersRepository,
		IPartnerRepository partnerRepository)
	{
		_introducedTradersRepository = introducedTradersRepository;
		_partnerRepository = partnerRepository;

		_partnerRepository.Updated += UpdateValues;
		_introducedTradersRepository.Items.Changed += UpdateValues;

		// Runs once at construction so that PartnerVolume is set if the repository is already
		// ready.
		UpdateValues();
	}

	public decimal PartnerVolume { get; private set; }

	public decimal ClientVolume => GetClients().Sum(t => t.MonthlyVolumeInUsd);

	public decimal SubPartnerVolume =>
		GetSubPartners().Sum(t => t.MonthlyVolumeInUsd + t.GroupMonthlyVolumeInUsd);

	/// <summary>
	/// Example: clients with 100 and 50, and one sub-partner with 200 own and 300 group volume,
	/// give 150 + 500. With a partner volume of 1000 the total is 1650.
	/// </summary>
	public decimal TotalGroupVolume => ClientVolume + SubPartnerVolume + PartnerVolume;

	public event System.Action? Updated;

	private void UpdateValues()
	{
		// When the repository isn't ready, PartnerVolume keeps its last value, which is zero
		// before the first ready update, and Updated is still raised.
		if (_partnerRepository.IsReady)
		{
			PartnerVolume = _partnerRepository.Partner.CurrentMonthVolumeInUsd;
		}

		Updated.Raise();
	}

	private IEnumerable<IntroducedTrader> GetClients()
	{
		return _introducedTradersRepository.Items.Where(t => !t.IsPartner);
	}

	private IEnumerable<IntroducedTrader> GetSubPartners()
	{
		return _introducedTradersRepository.Items.Where(t => t.IsPartner);
	}
}
