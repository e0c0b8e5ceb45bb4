
/*
 * A service contract for the not-enough-money dialog; it declares no members.
 */
namespace Mobile.Infrastructure.Services
{
    public interface INotEnoughMoneyDialogService
    {
    }
}
