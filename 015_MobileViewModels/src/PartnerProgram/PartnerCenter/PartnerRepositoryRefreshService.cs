/*
 * Asks the partner repository to load the partner once three conditions hold: the server
 * connection is ready, the trading account info is ready, and the account is a partner. The check
 * reruns on each readiness event and each account info update. The request is therefore made when
 * the last condition becomes true, and it may repeat on later updates. Dispose detaches all three
 * handlers.
 */
using System;
using Core.Container;
using Mobile.Domain.Account;
using Mobile.Domain.Application.Ready;
using Mobile.Domain.Connection;
using Mobile.Domain.Repositories;

namespace Mobile.ViewModels.PartnerProgram.PartnerCenter;

[Export(typeof(IPartnerRepositoryRefreshService))]
public class PartnerRepositoryRefreshService : IPartnerRepositoryRefreshService, IDisposable
{
	private readonly IPartnerRepository _partnerRepository;
	private readonly IServerCommunicator _serverCommunicator;
	private readonly ITradingAccountInfoRepository _tradingAccountInfoRepository;

	public PartnerRepositoryRefreshService(
		IPartnerRepository partnerRepository,
		IServerCommunicator serverCommunicator,
		ITradingAccountInfoRepository tradingAccountInfoRepository)
	{
		_partnerRepository = partnerRepository;
		_serverCommunicator = serverCommunicator;
		_tradingAccountInfoRepository = tradingAccountInfoRepository;

		_tradingAccountInfoRepository.TradingAccountInfo.Updated += TryToRequestPartner;
		_serverCommunicator.Ready += TryToRequestPartner;
		_tradingAccountInfoRepository.Ready += TryToRequestPartner;

		// Covers the case where everything was already ready before the handlers were attached.
		TryToRequestPartner();
	}

	private void TryToRequestPartner()
	{
		if (_serverCommunicator.IsReady && _tradingAccountInfoRepository.IsReady &&
			_tradingAccountInfoRepository.TradingAccountInfo.IsPartner)
		{
			_partnerRepository.RequestPartner();
		}
	}

	public void Dispose()
	{
		_serverCommunicator.Ready -= TryToRequestPartner;
		_tradingAccountInfoRepository.TradingAccountInfo.Updated -= TryToRequestPartner;
		_tradingAccountInfoRepository.Ready -= TryToRequestPartner;
	}
}
