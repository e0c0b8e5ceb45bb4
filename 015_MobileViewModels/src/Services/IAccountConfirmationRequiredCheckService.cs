/*
 * Decides whether account confirmation is required, given whether the account is an OAuth broker
 * account.
 */
namespace Mobile.ViewModels.Services;

public interface IAccountConfirmationRequiredCheckService
{
    bool IsAccountConfirmationRequired(bool isOAuthBrokerAccount);
}
