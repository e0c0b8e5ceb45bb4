/*
 * Adds a nullable default leverage to the create-account leverage provider contract.
 */
namespace Mobile.ViewModels.CreateAccount.Demo;

public interface ICreateDemoAccountDefaultLeverageProvider : ICreateAccountDefaultLeverageProvider
{
	int? Leverage { get; }
}
