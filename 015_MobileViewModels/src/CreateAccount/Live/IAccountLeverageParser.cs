/*
 * Parses leverage text into an integer, with a nullable result.
 */
namespace Mobile.ViewModels.CreateAccount.Live
{    
    public interface IAccountLeverageParser
    {
        int? TryParse(string? accountLeverage);
    }
}
