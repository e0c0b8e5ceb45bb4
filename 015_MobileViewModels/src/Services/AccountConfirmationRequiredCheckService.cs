using Core.BrokerConfiguration;
using Core.Container;
using Mobile.Domain.Application.Configuration;
using Mobile.Domain.Connection;

namespace Mobile.ViewModels.Services;

[Export(typeof(IAccountConfirmationRequiredCheckService))]
public class AccountConfirmationRequiredCheckService : IAccountConfirmationRequiredCheckService
{
	public AccountConfirmationRequiredCheckService(
		ICIdLoggedInUserService cIdLoggedInUserService,
		IBuildConfiguration buildConfiguration)
	{
		_cIdLoggedInUserService = cIdLoggedInUserService;
		_buildConfiguration = buildConfiguration;
	}

	/// <summary>
	/// True only for a Ralnetia cross-broker build, an OAuth broker account and a logged-in user
	/// whose e-mail is known to be unconfirmed. With no logged-in user the null comparison gives
	/// false.
	/// </summary>
	public bool IsAccountConfirmationRequired(bool isOAuthBrokerAccount)
	{
		return _buildConfiguration.CrossBrokerType == CrossBrokerType.Ralnetia &&
			isOAuthBrokerAccount &&
			_cIdLoggedInUserService.LoggedInUser?.IsEmailConfirmed == false;
	}

	private readonly ICIdLoggedInUserService _cIdLoggedInUserService;
	private readonly IBuildConfiguration _buildConfiguration;
}
