/*
 * Chooses the live account to switch to: once the linked account repository is ready, Get keeps
 * only live accounts and returns the one with the highest balance, or null when there is none.
 */
using System;
using System.Linq;
using Core.Container;
using Mobile.Domain.Application.Ready;
using Mobile.Domain.CId.Account;
using Mobile.Domain.Repositories.Account;

namespace Mobile.ViewModels.Services.Accounts
{
	[Export(ImplementingType = typeof(ISwitchToLiveAccountProvider))]
	public class SwitchToLiveAccountProvider : ReadyStatusWrapper, ISwitchToLiveAccountProvider
	{
		private readonly ILoginableLinkedAccountRepository _loginableLinkedAccountRepository;

		public SwitchToLiveAccountProvider(ILoginableLinkedAccountRepository cloudCredentialsRepository)
			: base(cloudCredentialsRepository)
		{
			_loginableLinkedAccountRepository = cloudCredentialsRepository;
		}

		public ICIdTraderAccount Get()
		{
			// Readiness comes from the base wrapper built over the same repository, so calling Get
			// before that repository is ready throws.
			if (!IsReady)
			{
				throw new InvalidOperationException("SwitchToLiveAccountProvider is not Ready");
			}

			return _loginableLinkedAccountRepository
				.Accounts
				.Where(c => c.IsLive)
				.OrderByDescending(c => c.Balance)
				.FirstOrDefault();
		}
	}
}
