/*
 * Empty parameter type passed when navigating to the live account page.
 */
namespace Mobile.ViewModels.CreateAccount.Live;

public class CreateLiveAccountViewModelParameters
{
}
