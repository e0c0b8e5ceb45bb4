/*
 * Opens three browser pages; only account creation takes an environment type.
 */
using Mobile.Domain.Account;

namespace Mobile.Domain.CId.ELRONEX;

public interface IElronexBrowserService
{
	Task ShowCreateAccountPage(EnvironmentType environmentType);

	Task ShowMyElronexPage();

    Task ShowQuickDepositPage();
}
