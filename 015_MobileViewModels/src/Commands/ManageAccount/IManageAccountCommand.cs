using Core.Binding.Core;

namespace Mobile.ViewModels.Commands.ManageAccount;

/// <summary>
/// Opens one of the account server's profile pages (credentials, cTrader ID, sessions,
/// notifications).
/// </summary>
public interface IManageAccountCommand : IMobileCommand
{
}
