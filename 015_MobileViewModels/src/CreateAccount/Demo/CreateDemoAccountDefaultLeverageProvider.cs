/*
 * Supplies the default demo leverage from the stored demo account properties, treating a zero or
 * negative stored value as having no default.
 */
using Core.Container;

namespace Mobile.ViewModels.CreateAccount.Demo;

[Export]
public class CreateDemoAccountDefaultLeverageProvider : ICreateDemoAccountDefaultLeverageProvider
{
	private readonly ICreateDemoAccountPropertiesStorage _createAccountPropertiesStorage;

	public CreateDemoAccountDefaultLeverageProvider(ICreateDemoAccountPropertiesStorage createAccountPropertiesStorage) =>
		_createAccountPropertiesStorage = createAccountPropertiesStorage;

	/// <summary>
	/// A stored 0 or -1 gives null; a stored 200 gives 200.
	/// </summary>
	public int? Leverage => _createAccountPropertiesStorage.Leverage > 0 ? _createAccountPropertiesStorage.Leverage : null;
}
