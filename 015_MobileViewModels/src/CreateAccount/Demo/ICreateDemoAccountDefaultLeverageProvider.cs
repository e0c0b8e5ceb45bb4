namespace Mobile.ViewModels.CreateAccount.Demo;

public interface ICreateDemoAccountDefaultLeverageProvider
{
	int? Leverage { get; }
}
