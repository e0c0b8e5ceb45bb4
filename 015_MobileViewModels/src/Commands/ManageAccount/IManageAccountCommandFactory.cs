namespace Mobile.ViewModels.Commands.ManageAccount;

public interface IManageAccountCommandFactory
{
    IManageAccountCommand CreateManageCredentialsCommand();

    IManageAccountCommand CreateManageCtidCommand();

    /// <summary>
    /// With a session id the page opens at that session; with null it opens the list of sessions.
    /// </summary>
    IManageAccountCommand CreateManageSessionsCommand(string sessionId);

    IManageAccountCommand CreateNotificationsCommand();
}
