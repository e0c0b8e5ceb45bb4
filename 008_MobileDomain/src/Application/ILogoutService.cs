/*
 * Logout contract with an IsAllowed flag, a plain async logout and a variant that returns a bool.
 */
using System.Threading.Tasks;

namespace Mobile.Domain.Application
{
  public interface ILogoutService
  {
    bool IsAllowed { get; }

    Task<bool> LogoutWithDialogOnFailureAsync();

    Task LogoutAsync();
  }
}
